/*
 * Sets up the game-over screen. On start it hides every sprite under the Player-tagged object and
 * freezes game time with timeScale 0. It then draws two image buttons, centred across the screen
 * at one third and two thirds of its height, which load the House or StartMenu scene.
 */
using UnityEngine;

public class GameOverScript : MonoBehaviour {

	private SpriteRenderer[] playerSprite;
	public Texture2D menuB;
	public Texture2D retryB;
	private Rect Retry;
	private Rect Menu;
	
	// Use this for initialization
	void Start () {		
		playerSprite = GameObject.FindGameObjectWithTag("Player").GetComponentsInChildren<SpriteRenderer>();
	
	    	foreach (SpriteRenderer sprite in playerSprite){
	        	sprite.enabled = false;
	    	}
		
		Time.timeScale = 0;
		float w = Screen.width / 4f;
		float h = Screen.height / 10f;
		
		// Each button is a quarter of the screen wide and a tenth high; on an 800x600 screen Retry
		// spans x 300 to 500 and y 170 to 230.
		Retry = new Rect( Screen.width / 2 - w / 2, Screen.height / 3  - h / 2 , w, h );
		Menu = new Rect( Screen.width / 2 - w / 2, 2 * Screen.height / 3  - h / 2 , w, h );
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnGUI ()	{
		if ( GUI.Button(Retry, retryB) ) {
		    Application.LoadLevel("House");
		}
		if ( GUI.Button(Menu, menuB)){
			Application.LoadLevel("StartMenu");
		}
	}
	
}
