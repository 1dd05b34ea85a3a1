// Stand-in for the camera shake plug-in: moves its object by an offset up to magnitude that changes
// at speed, for duration seconds, then puts it back.
using UnityEngine;

public class PerlinShake : MonoBehaviour {
	private float timeLeft;
	private float speed;
	private float magnitude;
	private float phase;
	private Vector3 origin;

	public void PlayShake(float duration, float speed, float magnitude) {
		if (timeLeft <= 0) {
			origin = transform.position;
		}
		timeLeft = duration;
		this.speed = speed;
		this.magnitude = magnitude;
	}

	void Update () {
		if (timeLeft <= 0) {
			return;
		}
		timeLeft -= Time.deltaTime;
		phase += Time.deltaTime * speed;
		Vector3 offset = new Vector3((float)System.Math.Sin(phase), (float)System.Math.Sin(phase * 1.7f + 1), 0) * magnitude;
		transform.position = timeLeft > 0 ? origin + offset : origin;
	}
}
