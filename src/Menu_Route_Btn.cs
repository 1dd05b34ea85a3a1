/*
 * Runs one choice button in the dialogue route menu. A click locks the button, hides its texture
 * and labels and pauses the reader. After 0.3 seconds it records the choice in PlayerPrefs and
 * sends the reader to routeNumber. While unlocked, Update fades the hidden parts back in.
 * disableBtn and enableBtn dim or restore the button and set locked both here and on the
 * Menu_Route_Btn attached to GUIValue's object.
 */
using UnityEngine;
using System.Collections;

public class Menu_Route_Btn : MonoBehaviour {
	public GUIText textValue;
	public GUIText textValue2;
	public GUITexture GUIValue;

	public Dialogue reader;

	public string type;

	public bool isMenuBtn;
	public int routeNumber;

	public bool locked;

	/* This needs to be on 'enable' instead of 'start' */
	void Initialize () {
		// Battle choices that aren't menu buttons get a random background; the int form of
		// Random.Range excludes its upper bound, so battle1 to battle6 can load.
		if(textValue && textValue2 && !isMenuBtn && type == "battle") {
			int rnd = Random.Range(1, 7);
			Texture tex = Resources.Load ("Images/BattleMenu/battle" + rnd) as Texture;
			GUIValue.texture = tex;
		}
	}

	void OnEnable() {
		Initialize ();
	}

	// Update is called once per frame
	void Update () {
			if(!locked)
				fadeEffect ();
	}
	void OnMouseDown () {
		if(!locked) {
			var sound = GameObject.Find ("Sounds").GetComponent<MainSoundEffectsHelper>();
			sound.Invoke("beep", 0);
			// canRead stays false until action has set the new line, so the reader can't move on
			// during the delay.
			reader.currentLine --;
			reader.canRead = false;
			GUIValue.color = new Color(GUIValue.color.r, GUIValue.color.g, GUIValue.color.b, 0);
			textValue.color = new Color(textValue.color.r, textValue.color.g, textValue.color.b, 0);
			if(textValue2) {
				textValue2.color = new Color(textValue2.color.r, textValue2.color.g, textValue2.color.b, 0);
			}
			// locked blocks repeat clicks and the fade-in until action finishes.
			locked = true;
			StartCoroutine("action");
		}
	}

	void fadeEffect() {
		if (GUIValue) {
			if (GUIValue.color.a <= 1) {
				GUIValue.color = new Color(GUIValue.color.r, GUIValue.color.g, GUIValue.color.b, GUIValue.color.a + Time.deltaTime);
			}
		}
		if (textValue) {
			if (textValue.color.a <= 1) {
				textValue.color = new Color(textValue.color.r, textValue.color.g, textValue.color.b, textValue.color.a + Time.deltaTime);
			}
		}
		if (textValue2) {
			if (textValue2.color.a <= 1) {
				textValue2.color = new Color(textValue2.color.r, textValue2.color.g, textValue2.color.b, textValue2.color.a + Time.deltaTime);
			}
		}
	}

	public void disableBtn() {
		GUIValue.color = new Color(GUIValue.color.r, GUIValue.color.g, GUIValue.color.b, 0.4f);
		textValue.color = new Color(textValue.color.r, textValue.color.g, textValue.color.b, 0.4f);
		locked = true;
		GUIValue.gameObject.GetComponent<Menu_Route_Btn>().locked = true;
	}

	public void enableBtn() {
		GUIValue.color = new Color(GUIValue.color.r, GUIValue.color.g, GUIValue.color.b, 1);
		textValue.color = new Color(textValue.color.r, textValue.color.g, textValue.color.b, 1);
		locked = false;
		GUIValue.gameObject.GetComponent<Menu_Route_Btn>().locked = false;
	}

	IEnumerator action () {
		yield return new WaitForSeconds(0.3f);
		DialogueManager dManager = GameObject.Find ("DialogueManager").GetComponent<DialogueManager>();
		int routeCompleted = dManager.sequence * 100000 + dManager.navOrder * 10000 + reader.currentLine;
		// The route counter rises only when no choice has been stored yet or this point is at or
		// past the last stored one.
		if (PlayerPrefs.GetInt ("RouteCompleted") == 0 || routeCompleted >= PlayerPrefs.GetInt ("RouteCompleted")) {
			if (!PlayerPrefs.HasKey ("Route" + type)) {
				PlayerPrefs.SetInt ("Route" + type, 0);
			}
			PlayerPrefs.SetInt ("Route" + type, PlayerPrefs.GetInt ("Route" + type) + 1);
		}
		// Storing one past this point means a second choice at the same point fails the test above
		// and isn't counted twice.
		PlayerPrefs.SetInt ("RouteCompleted", routeCompleted + 1);
		// The reader jumps to the chosen branch, reads it, resumes and hides the menu.
		reader.currentLine = routeNumber;
		reader.readNextLine ();
		reader.canRead = true;
		reader.menu_routes.SetActive (false);
		locked = false;
	}
}
