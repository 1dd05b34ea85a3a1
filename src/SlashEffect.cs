using UnityEngine;
using System.Collections;

public class SlashEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Raised half a unit and moved to z 0, then removed after 3 s.
		transform.position = new Vector3(transform.position.x, transform.position.y + 0.5f, 0);
		StartCoroutine(effectFade());
	}
	
	// Update is called once per frame
	void Update () {
	}
	IEnumerator effectFade(){
		yield return new WaitForSeconds(3);
		Destroy(gameObject);
	}
}
