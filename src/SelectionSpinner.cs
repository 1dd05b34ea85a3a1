using UnityEngine;

public class SelectionSpinner : MonoBehaviour {
	
	private float rotation;
	
		public SelectionSpinner () {
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins 100 degrees per second about Z. The angle keeps growing and is never wrapped.
		rotation += Time.deltaTime * 100;
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotation));
	}
}
