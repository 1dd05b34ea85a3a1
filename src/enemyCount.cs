using UnityEngine;

public class enemyCount : MonoBehaviour {

	// Use this for initialization
	void Start () {
		guiText.fontSize = Screen.width / 50;
	}
	
	// Update is called once per frame
	void Update () {
		// Rereads the "enemies" preference every frame. A missing key reads as 0.
		guiText.text = PlayerPrefs.GetInt("enemies").ToString();
	}
}
