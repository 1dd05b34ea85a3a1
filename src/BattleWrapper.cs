using UnityEngine;

public class BattleWrapper : MonoBehaviour {

	void Awake () {
		DontDestroyOnLoad (transform.gameObject);
		
		// The original object is also marked persistent before the check, so only the newer copy
		// is destroyed on scene reload.
		if (FindObjectsOfType(GetType()).Length > 1) {
			Debug.Log ("Destroying object..." + FindObjectsOfType(GetType()));
			Destroy (this.gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
}
