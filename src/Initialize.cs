using UnityEngine;

public class Initialize : MonoBehaviour {

	public bool proVersion;
	// Use this for initialization
	void Start () {
		// "paid" is read by cbAdObject; 1 turns the ad object off.
		if (proVersion){
			PlayerPrefs.SetInt("paid", 1);
		} else {
			PlayerPrefs.SetInt("paid", 0);
		}
		Application.targetFrameRate = 60;
		Application.LoadLevel("Main Menu");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
