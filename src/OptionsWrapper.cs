using UnityEngine;

public class OptionsWrapper : MonoBehaviour {
	
	void Awake() {
		DontDestroyOnLoad( transform.gameObject );
		if (FindObjectsOfType(GetType()).Length>1) {
			Debug.Log ("Destroying object..." + FindObjectsOfType(GetType()));
			Destroy(gameObject); 
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// In development builds the X key clears every preference but "paid", which the check that
		// follows reads.
		if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.X)) {
			int paid = PlayerPrefs.GetInt("paid");
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetInt("paid", paid);
			if (PlayerPrefs.GetInt("paid") != 1) {
				PlayerPrefs.SetInt("credits", 1000);
			}
			else {
				PlayerPrefs.SetInt("credits", 5000);
			}
		}
	}
}
