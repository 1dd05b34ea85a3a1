/*
 * Fades a GUIText in from transparent, adding 0.012 alpha per fixed step, about 84 steps, while
 * keeping its starting color.
 */
using UnityEngine;

public class TitleFade : MonoBehaviour {
	private Color textColor;
	
	void Start () {
		textColor = new Color (guiText.color.r, guiText.color.g, guiText .color.b, 1);
		guiText.color = new Color (textColor.r, textColor.g, textColor.b, 0);
	}
	
	void FixedUpdate () {
		fadeEffect ();
	}
	
	void fadeEffect () {
		if (guiText.color.a <= 1) {
			guiText.color = new Color (textColor.r, textColor.g, textColor.b, guiText.color.a + 0.012f);
		}
	}
}
