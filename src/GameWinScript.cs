/*
 * Sets up the win screen. On start it sets the attached light's intensity to 0, hides the player's
 * sprites and freezes game time with timeScale 0. OnGUI then draws Retry and Menu text buttons in
 * the same places as on the game-over screen, which load House or StartMenu.
 */
using UnityEngine;

public class GameWinScript : MonoBehaviour {
	
	private SpriteRenderer[] playerSprite;
	
	// Use this for initialization
	void Start () {		
		playerSprite = GameObject.FindGameObjectWithTag("Player").GetComponentsInChildren<SpriteRenderer>();
		
		light.intensity = 0;
		    foreach (SpriteRenderer sprite in playerSprite){
		        sprite.enabled = false;
		    }
		
	    	Time.timeScale = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnGUI ()
	{
		// The button rectangles are rebuilt on every OnGUI call from the current screen size, so
		// they follow a change in resolution.
		float w = Screen.width / 4f;
		float h = Screen.height / 10f;
		
	    Rect Retry = new Rect( Screen.width / 2 - w / 2, Screen.height / 3  - h / 2 , w, h );
		Rect Menu = new Rect( Screen.width / 2 - w / 2, 2 * Screen.height / 3  - h / 2 , w, h );
	 
	    // Make the first button.
	    if (GUI.Button (Retry, "Retry"))
	    {
	        Application.LoadLevel("House");
	    }
	                 
	    // Make the second button.
	    if(GUI.Button (Menu, "Menu"))
	    {
	        Application.LoadLevel("StartMenu");
	    }
	}
}
