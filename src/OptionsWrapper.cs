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
		// The X key clears every preference; "paid" is deleted with the rest, so the check that
		// follows always picks 1000 credits.
		if (Input.GetKeyDown(KeyCode.X)) {
			PlayerPrefs.DeleteAll ();
			if (PlayerPrefs.GetInt("paid") != 1) {
				PlayerPrefs.SetInt("credits", 1000);
			}
			else {
				PlayerPrefs.SetInt("credits", 5000);
			}
		}
	}
}
