using UnityEngine;

public class TouchEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removes the touch marker 1.7 s after it appears.
		Destroy(gameObject, 1.7f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
