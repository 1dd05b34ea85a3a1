using UnityEngine;

public class GUITextFadeIn : MonoBehaviour {

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		fadeEffect ();
	}
	
	/// <summary>
	/// Each activation starts the text transparent so it fades in again.
	/// </summary>
	void OnEnable () {
		guiText.color = new Color (guiText.color.r, guiText.color.g, guiText .color.b, 0);
	}
	
	void fadeEffect () {
		// Alpha rises at 2 per second, reaching full in about half a second; it may overshoot 1 by
		// one frame's step.
		if (guiText.color.a <= 1) {
			guiText.color = new Color (guiText.color.r, guiText.color.g, guiText .color.b, guiText.color.a + Time.deltaTime * 2);
		}
	}
}
