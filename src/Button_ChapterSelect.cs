/*
 * Chapter button that sizes itself from the screen width, fades in each time it is enabled, and on
 * a press jumps the story to a chapter. The press waits 0.15 s after a beep, refreshes
 * MenuButtons' chapter table for the current "book", stores the entry at chapterReference as
 * "lineNumber" and reinitializes the Dialogue on "Text".
 */
using UnityEngine;
using System.Collections;

public class Button_ChapterSelect : MonoBehaviour {
	
	private int[] chapters;
	public int chapterReference;
	
	// Use this for initialization
	void Start () {
		// Sizes use integer division before conversion: a 1920x1080 screen gives font 30, a
		// 213x120 inset and an offset of (101, -28).
		guiText.fontSize = Screen.width / 62;
		guiTexture.pixelInset = new Rect (0, 0, Screen.width / 9, Screen.width / 16);
		float pixelOffsetX = Screen.width / 19;
		float pixelOffsetY = -Screen.height / 38;
		guiText.pixelOffset = new Vector2 (pixelOffsetX, pixelOffsetY);
		guiTexture.color = new Color (guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, 0);
		guiText.color = new Color (guiText.color.r, guiText.color.g, guiText.color.b, 0);
	}
	
	void OnEnable () {
		guiTexture.color = new Color (guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, 0);
		guiText.color = new Color (guiText.color.r, guiText.color.g, guiText.color.b, 0);
	}
	// Update is called once per frame
	void Update () {
		fadeEffect ();
	}
	
	void fadeEffect () {
		// Alpha rises by 2 per second, reaching 1 in about half a second; the <= 1 test can leave
		// it slightly above 1.
		if (guiTexture.color.a <= 1) {
			guiTexture.color = new Color (guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, guiTexture.color.a + Time.deltaTime * 2);
		}
		if (guiText.color.a <= 1) {
			guiText.color = new Color (guiText.color.r, guiText.color.g, guiText.color.b, guiText.color.a + Time.deltaTime * 2);
		}
	}
	
	void fadeTrigger () {
		guiTexture.color = new Color (guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, 0);
		guiText.color = new Color (guiText.color.r, guiText.color.g, guiText.color.b, 0);
	}
	
	void OnMouseDown () {
		MainSoundEffectsHelper sound = GameObject.Find("Sounds").GetComponent<MainSoundEffectsHelper>();
		sound.Invoke("beep", 0f);
		StartCoroutine(action());
	}
	
	IEnumerator action() {
		yield return new WaitForSeconds(0.15f); 
		MenuButtons selector = GameObject.Find ("Buttons").GetComponent<MenuButtons>();
		selector.resetCh();
		chapters = selector.chapters;
		int chapterNum = chapters[chapterReference];
		
		PlayerPrefs.SetInt("RedScreen", 0);
		PlayerPrefs.SetInt("currentBook", PlayerPrefs.GetInt("book"));
		PlayerPrefs.DeleteKey("currentBG");
		PlayerPrefs.DeleteKey("currentBGM");
		PlayerPrefs.DeleteKey("currentChar");	
		PlayerPrefs.SetInt("lineNumber", chapterNum);
		GameObject.Find("Text").GetComponent<Dialogue>().Initialize();
	}
}
