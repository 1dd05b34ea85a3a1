/*
 * Turns a clicked GUI element into a menu action: on mouse down it plays the sound named by sound,
 * hides the element's texture and text by setting their alpha to zero, blocks further clicks
 * through NavigationManager if one exists, and has ButtonManager invoke the method named by action
 * after a short delay. Update then raises the alpha again every frame, so the element blinks and
 * fades back in over about half a second.
 */
using UnityEngine;

/*****************************************************************************/
public class ButtonFadeOnClick : MonoBehaviour
{
	public string action;
	public string sound;
	private GameObject navManager;

	/*************************************************************************/
	void Start()
	{
	}

	/*************************************************************************/
	void Update()
	{				
		fadeEffect();
	}

	/*************************************************************************/
	void OnMouseDown()
	{
		//Play a sound on mouse down
		MainSoundEffectsHelper msehelper = GameObject.Find ("Sounds").GetComponent<MainSoundEffectsHelper>();
		// Invoke calls a method by name, so sound must name a method on MainSoundEffectsHelper;
		// the zero delay means the sound plays on the next frame.
		msehelper.Invoke (sound, 0f);
		
		if (guiTexture)	{
			guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g,
				guiTexture.color.b, 0);
		}
		
		if (guiText) {		
			guiText.color = new Color(guiText.color.r, guiText.color.g,
				guiText.color.b, 0);
		}
		
		//Delay menu transition
		float t = 0.3f;

		// These actions skip the 0.3 second delay and run at once.
		if (action == "Dialogue_Backlog" || action == "Combat_Retry" || action == "Combat_Continue" || action == "Combat_Quit") {
			t = 0f;
		}

		navManager = GameObject.Find ("NavigationManager");
		if(navManager) {
			CloseAllWindows ();
			navManager.GetComponent<NavigationManager>().clickEnabled = false;
		}

		// An object named "Save" plus one character, such as "Save2", appends that character to
		// the action, so an action of "Load" would invoke "Load2".
		if (gameObject.name.Substring (0, gameObject.name.Length - 1) == "Save") {
			//Get last character
			string lastChar = gameObject.name[gameObject.name.Length-1].ToString();
			GameObject.Find ("ButtonManager").GetComponent<ButtonManager>().Invoke (action+lastChar, t);
		}
		else {
			GameObject.Find ("ButtonManager").GetComponent<ButtonManager>().Invoke (action, t);
		}
	}

	//Close every open window (used for button)
	/*************************************************************************/
	void CloseAllWindows() {
	}

	/*************************************************************************/
	void fadeEffect()
	{
		if (guiTexture)	{
			if (guiTexture.color.a <= 1)
			{
				// At 60 frames per second deltaTime is about 0.0167, so alpha rises by about 0.033
				// per frame and goes from 0 to 1 in roughly half a second.
				float opacity = guiTexture.color.a + (Time.deltaTime * 2);
				guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g,
				                       guiTexture.color.b, opacity);
			}
		}
		
		if (guiText) {		
			if (guiText.color.a <= 1)
			{
				float opacity = guiText.color.a + (Time.deltaTime * 2);
				guiText.color = new Color(guiText.color.r, guiText.color.g,
				                             guiText.color.b, opacity);
			}
		}
	}
}
