using UnityEngine;

public class BattlePaidDisable : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// A missing "paid" key reads as 0, so the object is hidden by default.
		if (PlayerPrefs.GetInt ("paid") == 0) {
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
