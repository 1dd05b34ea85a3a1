/*
 * Persistent UI handler whose public methods are invoked by menu, option, combat and save-slot
 * buttons; each one closes or toggles panels, writes PlayerPrefs keys and loads a scene. The
 * PlayerPrefs keys double as state shared with the scenes it loads: "lineNumber", "continue" and
 * "Sequence" carry the story position, and previousScene records where to return after upgrades or
 * battles. Helpers such as SaveManager, NavigationManager, CombatStateManager and the Dialogue on
 * the "Text" object are looked up by name at call time, so each method needs those objects present
 * in the current scene. CombatSplash shows a one-second splash before loading a combat level.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using ChartboostSDK;

public class ButtonManager : MonoBehaviour {
	//MenuButtons
	public GameObject main_chapters;
	
	/// <summary>
	/// Panel roots assigned in the Inspector; the Close methods null-check main_battleMenu and
	/// save_screen before hiding them.
	/// </summary>
	public GameObject main_title;
	public GameObject save_screen;
	public GameObject main_options;
	public GameObject main_battleMenu;
	
	/// <summary>
	/// Scene name captured before leaving for upgrades or battles; Main_Menu, Combat_Quit and
	/// Combat_Continue load it to return when the combat did not start from dialogue.
	/// </summary>
	public string previousScene;
	
	
	/// <summary>
	/// Keeps one instance across scene loads: the object survives loads, and when a loaded scene
	/// brings a second copy, that copy's FindObjectsOfType sees two and it destroys itself, so
	/// previousScene stays on the first instance.
	/// </summary>
	void Awake() {
		DontDestroyOnLoad( transform.gameObject );
		if (FindObjectsOfType(GetType()).Length>1) {
			Destroy(gameObject); 
		}
	}
	
	/// <summary>
	/// Spends one point from "Upgrade_UP" to raise the counter stored under type, e.g. with 3
	/// points and Upgrade_Attack at 2 it ends at 2 points and 3; with 0 or fewer points nothing
	/// changes. After a change the upgrade state is saved and the board labels refreshed, which
	/// needs objects named SaveManager and UpgradeBoard in the scene.
	/// </summary>
	void Perform_Upgrade(string type) {
		int upgradePoints = PlayerPrefs.GetInt("Upgrade_UP");
		if (upgradePoints > 0) {
			PlayerPrefs.SetInt(type, PlayerPrefs.GetInt(type) + 1);
			PlayerPrefs.SetInt("Upgrade_UP", upgradePoints - 1);
			GameObject.Find("SaveManager").GetComponent<SaveManager>().SaveUpgradeState();
			GameObject.Find("UpgradeBoard").GetComponent<UpgradeBoard>().SetLabelsStatic();			
		}
	}	
	
	//for upgrade
	public void Upgrade_Attack () {
		Perform_Upgrade ("Upgrade_Attack");
	}
	
	public void Upgrade_Crit () {
		Perform_Upgrade ("Upgrade_Crit");
	}
	
	public void Upgrade_Block () {
		Perform_Upgrade ("Upgrade_Block");
	}
	
	public void Upgrade_CritDmg () {
		Perform_Upgrade ("Upgrade_CritDmg");
	}
	
	public void Upgrade_Potion () {
		Perform_Upgrade ("Upgrade_Potion");
	}
	
	public void Upgrade_Trade () {
		// This button raises the "Upgrade_SP" key, the same key Main_New seeds with 10.
		Perform_Upgrade ("Upgrade_SP");
	}
	
	//for navigation
	public void Nav_Story () {
		CloseAllScreens ();
		NavigationManager manager = 
			GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
		manager.LoadStory();
	}
	
	/// <summary>
	/// Fades a GUIText from alpha 1 to below 0, dropping by half the frame time each frame, so
	/// about two seconds, then deactivates the object.
	/// </summary>
	IEnumerator fadeSPWarning(GameObject obj) {
		float alpha = 1.0f;
		while (alpha >= 0) {
			obj.guiText.color = new Color(obj.guiText.color.r, obj.guiText.color.g, obj.guiText.color.b, alpha);
			alpha -= Time.deltaTime / 2;
			yield return null;
		}
		obj.SetActive (false);
	}
	
	public void Nav_Training () {
	}  
	
	public void Nav_Challenge () {
	}   
	
	public void Nav_Upgrade () {
		// Recorded before the load so a later Main_Menu, Combat_Quit or Combat_Continue can load
		// this scene again.
		previousScene = Application.loadedLevelName;
		CloseAllScreens ();
		Application.LoadLevel("Upgrade_Fighters");
	}	
	
	public void Nav_Encounter () {
	}
	
	public void Nav_Next () {
		CloseAllScreens ();
		NavigationManager manager = 
			GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
		// Sequence is stored as a string; e.g. "4" parses to 4 and loads sequence 5. Nav_Prev
		// mirrors this with minus one.
		int sequence = int.Parse(PlayerPrefs.GetString("Sequence")) + 1;
		manager.LoadSequence(sequence, true);
	}
	
	public void Nav_Prev () {
		CloseAllScreens ();
		NavigationManager manager = 
				GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
		int sequence = int.Parse(PlayerPrefs.GetString("Sequence")) - 1;
		manager.LoadSequence(sequence, true);
	}
	
	//main menu
	public void Main_New () {
		CloseAllScreens ();
		GameObject.Find("SaveManager").GetComponent<SaveManager>().ResetStats();
		MainSoundEffectsHelper sound = GameObject.Find("Sounds").GetComponent<MainSoundEffectsHelper>();
		// Calls the sound helper's nomusic method by name through Invoke.
		sound.Invoke("nomusic", 0f);
		
		PlayerPrefs.SetInt("continue",0);
		PlayerPrefs.SetInt("RedScreen", 0);
		PlayerPrefs.SetInt("lineNumber", 0);
		PlayerPrefs.SetInt("battleScore", 0);
		PlayerPrefs.SetInt("battleTotal", 0);
		PlayerPrefs.SetInt("newGame", 1);
		PlayerPrefs.SetInt("currentBook", PlayerPrefs.GetInt("book"));
		PlayerPrefs.SetString("Sequence", "1");
		PlayerPrefs.DeleteKey("currentBG");
		PlayerPrefs.DeleteKey("RouteCompleted");
		PlayerPrefs.DeleteKey("RouteA");
		PlayerPrefs.DeleteKey("RouteB");
		PlayerPrefs.DeleteKey("RouteC");
		PlayerPrefs.DeleteKey("currentBGM");
		PlayerPrefs.DeleteKey("LoadChar");
		PlayerPrefs.DeleteKey("LoadCharLg");
		PlayerPrefs.DeleteKey("MiniScene");	
		PlayerPrefs.DeleteKey("currentScript");
		PlayerPrefs.DeleteKey("CurrentStory");		
		
		previousScene = Application.loadedLevelName;
		
		DialogueManager manager = GameObject.Find("DialogueManager").GetComponent<DialogueManager>();
		// The intro script name is handed to DialogueManager before the Dialogue scene loads.
		manager.scriptName = "intro";
		
		// Each new game resets "Upgrade_SP" to 10, overwriting any earlier value.
		PlayerPrefs.SetInt("Upgrade_SP", 10);
		
		Application.LoadLevel("Dialogue");
	}
	
	public void Main_Chapters () {
		// Closes the other panels first, then toggles the chapter list, so a second press hides
		// it.
		CloseSaveScreen ();
		CloseOptionsScreen ();
		CloseBattleScreen();

		if (main_chapters.activeSelf) {
			main_chapters.SetActive(false);
		}
		else {
			main_chapters.SetActive(true);
		}
	}
	
	public void Main_Battles () {
		CloseSaveScreen ();
		CloseOptionsScreen();
		
		if (main_battleMenu.activeSelf) {
			main_battleMenu.SetActive(false);
		}
		else {
			main_battleMenu.SetActive(true);
			// On opening, every child except Backdrop starts fully transparent with its RGB kept;
			// children with a GUIText also get their label from SetOptions.
			foreach (Transform child in main_battleMenu.transform) {
				if (child.gameObject.name != "Backdrop") {
				
					GUIText child_gText = child.GetComponent<GUIText>();
					GUITexture child_gTexture = child.GetComponent<GUITexture>();
					
					if (child_gText) {
						Color child_gText_color = child_gText.color;
						child_gText.color = new Color (child_gText_color.r, child_gText_color.g, child_gText_color.b, 0);
						SetOptions (child.gameObject, child_gText);
					}
					
					if (child_gTexture) {
						Color child_gTexture_color = child_gTexture.color;
						child_gTexture.color = new Color (child_gTexture_color.r, child_gTexture_color.g, child_gTexture_color.b, 0);
					}
				}
			}			
		}
	}
	
	public void Main_Options () {
		CloseSaveScreen ();
		CloseBattleScreen();
		
		if (main_options.activeSelf) {
			main_options.SetActive(false);
		}
		else {
			main_options.SetActive(true);
			// Same opening pass as Main_Battles: non-Backdrop children go to alpha 0 and GUIText
			// children are filled by SetOptions.
			foreach (Transform child in main_options.transform) {
				if (child.gameObject.name != "Backdrop") {
				
					GUIText child_gText = child.GetComponent<GUIText>();
					GUITexture child_gTexture = child.GetComponent<GUITexture>();
					
					if (child_gText) {
						Color child_gText_color = child_gText.color;
						child_gText.color = new Color (child_gText_color.r, child_gText_color.g, child_gText_color.b, 0);
						SetOptions (child.gameObject, child_gText);
					}
					
					if (child_gTexture) {
						Color child_gTexture_color = child_gTexture.color;
						child_gTexture.color = new Color (child_gTexture_color.r, child_gTexture_color.g, child_gTexture_color.b, 0);
					}
				}
			}			
		}
	}
	
	/// <summary>
	/// Matches the child by exact object name, writes a default when the key is absent (Joystick,
	/// difficulty 1, and On for Music, SFX and Battle), then shows the stored value; any other name
	/// leaves the text untouched. Writing the default first gives the Options_ toggles a label
	/// value to start from.
	/// </summary>
	private void SetOptions (GameObject option, GUIText gText) {
		if (option.name == "Control Preference (S)") {
			if (!PlayerPrefs.HasKey("Options_Control")) {
				PlayerPrefs.SetString("Options_Control", "Joystick");
			}
			gText.text = PlayerPrefs.GetString("Options_Control");	
		}
		if (option.name == "Difficulty (S)") {
			if (!PlayerPrefs.HasKey("Options_Difficulty")) {
				PlayerPrefs.SetInt("Options_Difficulty", 1);
			}
			gText.text = PlayerPrefs.GetInt("Options_Difficulty").ToString();	
		}
		if (option.name == "Music (S)") {
			if (!PlayerPrefs.HasKey("Options_Music")) {
				PlayerPrefs.SetString("Options_Music", "On");
			}
			gText.text = PlayerPrefs.GetString("Options_Music");	
		}
		if (option.name == "SFX (S)") {
			if (!PlayerPrefs.HasKey("Options_SFX")) {
				PlayerPrefs.SetString("Options_SFX", "On");
			}
			gText.text = PlayerPrefs.GetString("Options_SFX");	
		}
		if (option.name == "Battle (S)") {
			if (!PlayerPrefs.HasKey("Options_Battle")) {
				PlayerPrefs.SetString("Options_Battle", "On");
			}
			gText.text = PlayerPrefs.GetString("Options_Battle");	
		}		
	}
	
	public void Main_Exit () {
		Application.Quit();
	}
	
	/// <summary>
	/// Restores Time.timeScale to 1 so a paused scene runs again. Outside Navigation it needs an
	/// object named CombatStateManager: from dialogue it sets "continue" to 1 and advances
	/// "lineNumber" by one before loading Dialogue, otherwise it returns to previousScene. In
	/// Navigation it loads "Main Menu".
	/// </summary>
	public void Main_Menu () {
		CloseSaveScreen ();
		Time.timeScale = 1;
		if (Application.loadedLevelName != "Navigation") {
			CombatStateManager combat = GameObject.Find("CombatStateManager").GetComponent<CombatStateManager>();
			if (combat.fromDialogue) {
				PlayerPrefs.SetInt("continue",1);
				PlayerPrefs.SetInt("lineNumber", PlayerPrefs.GetInt("lineNumber") + 1);
				Application.LoadLevel ("Dialogue");
			}
			else {
				Application.LoadLevel (previousScene);
			}
			
		}
		else {
			Application.LoadLevel ("Main Menu");			
		}
	}
	
	/// <summary>
	/// Unlike Upgrade_Ship, this records previousScene and closes all panels before loading.
	/// </summary>
	public void Upgrade_Fighter() {
		MainSoundEffectsHelper sound = GameObject.Find("Sounds").GetComponent<MainSoundEffectsHelper>();
		sound.Invoke("fadeout", 0f);
		previousScene = Application.loadedLevelName;
		CloseAllScreens();
		Application.LoadLevel("Upgrade_Fighters");
	}
	
	public void Upgrade_Ship() {
		CloseSaveScreen();
		MainSoundEffectsHelper sound = GameObject.Find("Sounds").GetComponent<MainSoundEffectsHelper>();
		sound.Invoke("fadeout", 0f);
		Application.LoadLevel("Upgrade");
	}
	
	/// <summary>
	/// Flips the label between Joystick and Touch, with any text other than Joystick becoming
	/// Joystick, and saves the label text as the setting.
	/// </summary>
	public void Options_Control () {
		GUIText control_gText = GameObject.Find ("Control Preference (S)").GetComponent<GUIText>();
		if (control_gText.text == "Joystick") {
			control_gText.text = "Touch";
		}
		else {
			control_gText.text = "Joystick";
		}
		PlayerPrefs.SetString ("Options_Control", control_gText.text);
	}
	
	/// <summary>
	/// Cycles difficulty through 1 to 7 using the label as the current value: 6 becomes 7, and 7 or
	/// anything above wraps to 1. The label must hold an integer, as SetOptions writes.
	/// </summary>
	public void Options_Difficulty () {
		GUIText difficulty_gText = GameObject.Find ("Difficulty (S)").GetComponent<GUIText>();
		int difficulty = int.Parse (difficulty_gText.text);
		if (difficulty <= 6) {
			difficulty++;
		}
		else {
			difficulty = 1;
		}
		
		PlayerPrefs.SetInt ("Options_Difficulty", difficulty);
		difficulty_gText.text = difficulty.ToString();
	}
	
	/// <summary>
	/// Same flip as SFX and Battle: "On" becomes "Off", any other text becomes "On", and the label
	/// text is what is saved.
	/// </summary>
	public void Options_Music () {
		GUIText music_gText = GameObject.Find ("Music (S)").GetComponent<GUIText>();
		if (music_gText.text == "On") {
			music_gText.text = "Off";
		}
		else {
			music_gText.text = "On";
		}
		PlayerPrefs.SetString ("Options_Music", music_gText.text);
	}
	
	public void Options_SFX () {
		GUIText sfx_gText = GameObject.Find ("SFX (S)").GetComponent<GUIText>();
		if (sfx_gText.text == "On") {
			sfx_gText.text = "Off";
		}
		else {
			sfx_gText.text = "On";
		}
		PlayerPrefs.SetString ("Options_SFX", sfx_gText.text);
	}
	
	
	public void Options_Battle () {
		GUIText battle_gText = GameObject.Find ("Battle (S)").GetComponent<GUIText>();
		if (battle_gText.text == "On") {
			battle_gText.text = "Off";
		}
		else {
			battle_gText.text = "On";
		}
		PlayerPrefs.SetString ("Options_Battle", battle_gText.text);
	}
	
	
	//For combat
	public void Combat_Retry () {
		// Resets timeScale before reloading the current level by index; the Chartboost
		// interstitial is shown unless "paid" equals 1.
		Time.timeScale = 1;
		
		if (PlayerPrefs.GetInt("paid") != 1) {
			Chartboost.showInterstitial (CBLocation.Default);
		}

		Application.LoadLevel (Application.loadedLevel);
		
	}
	
	public void Combat_Quit () {
		// The CombatStateManager lookup comes first, so an object with that name must exist before
		// anything is written.
		CombatStateManager combat = GameObject.Find("CombatStateManager").GetComponent<CombatStateManager>();
		Time.timeScale = 1;
		if (PlayerPrefs.GetInt("paid") != 1) {
			Chartboost.showInterstitial (CBLocation.Default);
		}

		// Quitting still advances "lineNumber" by one in both branches; only the dialogue branch
		// sets "continue" to 1.
		PlayerPrefs.SetInt("lineNumber", PlayerPrefs.GetInt("lineNumber") + 1);
		
		if (combat.fromDialogue) {
			PlayerPrefs.SetInt("continue",1);
			Application.LoadLevel ("Dialogue");
		}
		else {
			Application.LoadLevel(previousScene);
		}
	}
	
	public void Combat_Continue () {
		CombatStateManager combat = GameObject.Find("CombatStateManager").GetComponent<CombatStateManager>();
		
		// Set before branching, so "continue" is 1 whichever scene loads.
		PlayerPrefs.SetInt("continue",1);
		
		// Seeds "credits" only when the key is absent: 1000, or 5000 when "paid" equals 1; an
		// existing balance is kept.
		if (!PlayerPrefs.HasKey("credits")) {
			if (PlayerPrefs.GetInt("paid") != 1) {
				PlayerPrefs.SetInt("credits", 1000);
			}
			else {
				PlayerPrefs.SetInt("credits", 5000);
			}	
		}
		// Adds one to "battleScore": an existing 2 becomes 3, and a missing key starts at 1.
		if (PlayerPrefs.HasKey("battleScore")) {
			PlayerPrefs.SetInt("battleScore", PlayerPrefs.GetInt("battleScore") + 1);
		}
		else {
			PlayerPrefs.SetInt("battleScore", 1);
		}
		Time.timeScale = 1;
		if (PlayerPrefs.GetInt("paid") != 1) {
			Chartboost.showInterstitial (CBLocation.Default);
		}
		
		PlayerPrefs.SetInt("lineNumber", PlayerPrefs.GetInt("lineNumber") + 1);
		if (combat.fromDialogue) {
			Application.LoadLevel ("Dialogue");
		}
		else {
			Application.LoadLevel(previousScene);
		}
		
			
	}
	
	//for battles
	public void BattleMenu_Fighter () {
		CloseAllScreens ();
		CombatStateManager combat = GameObject.Find("CombatStateManager").GetComponent<CombatStateManager>();
		// previousScene is recorded before StartCombat so Combat_Quit and Combat_Continue can
		// return here when the fight did not come from dialogue.
		previousScene = Application.loadedLevelName;
		combat.StartCombat ("BattleFighter");
	}
	
	public void BattleMenu_Warship () {
		CloseAllScreens();
		CombatStateManager combat = GameObject.Find("CombatStateManager").GetComponent<CombatStateManager>();
		previousScene = Application.loadedLevelName;
		combat.StartCombat ("Battle");
	}
	
	//for upgrades
	public void BattleMenu_Upgrades () {
		previousScene = Application.loadedLevelName;
		CloseAllScreens();
		Application.LoadLevel ("Upgrade");
	}
	
	//for save load
	public void Main_Navigation () {
		CloseSaveScreen ();
		Dialogue dialogue = GameObject.Find("Text").GetComponent<Dialogue>();
		
		// Upgrade state is saved unless the Dialogue on "Text" reports inRouteSection; a missing
		// Dialogue component also leads to a save.
		if (!dialogue || (dialogue && !dialogue.inRouteSection)) {
			GameObject.Find("SaveManager").GetComponent<SaveManager>().SaveUpgradeState();
		}
		
		
		Application.LoadLevel ("Navigation");
	}
	
	public void Dialogue_Backlog() {
		Dialogue dialogue = GameObject.Find ("Text").GetComponent<Dialogue>();
		// Shows the backlog while the dialogue can read, otherwise removes it.
		if (dialogue.canRead) {
			dialogue.DisplayBacklog();
		}
		else {
			dialogue.DestroyBacklog();
		}
	}
	
	public void CloseAllScreens () {
		CloseSaveScreen ();
		CloseUpgradeScreen();
		CloseOptionsScreen();
		CloseBattleScreen ();
	}
	
	public void CloseOptionsScreen () {
		// GameObject.Find only returns active objects, so this finds the options panel only while
		// it is shown; Main_Options toggles the main_options reference instead.
		GameObject options_screen = GameObject.Find ("OptionsScreen");
		if (options_screen) {
			options_screen.SetActive (false);
		}
	}
	
	public void CloseSaveScreen () {
		if (save_screen && save_screen.activeSelf) {
			save_screen.SetActive(false);
		}
	}
	
	public void CloseBattleScreen() {
		if (main_battleMenu && main_battleMenu.activeSelf) {
			main_battleMenu.SetActive(false);
		}
	}
	
	public void CloseUpgradeScreen () {
		// Hides the NavigationManager's scoreBoard when a NavigationManager is in the scene;
		// elsewhere nothing happens.
		GameObject nav = GameObject.Find ("NavigationManager");
		if (nav) {
			NavigationManager manager = nav.GetComponent<NavigationManager>();
			manager.scoreBoard.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Toggles the save panel. Closing re-enables NavigationManager clicks when one exists; opening
	/// closes the other panels and the chapter list, then makes each child except Backdrop
	/// transparent. Opening needs save_screen assigned and every non-Backdrop child to carry both a
	/// GUIText and a GUITexture.
	/// </summary>
	public void SaveScreen () {
		if (save_screen && save_screen.activeSelf) {
			save_screen.SetActive(false);
			GameObject nav = GameObject.Find ("NavigationManager");
			if (nav) {
				NavigationManager manager = nav.GetComponent<NavigationManager>();
				manager.clickEnabled = true;
			}
		}
		else {
			CloseUpgradeScreen();
			CloseOptionsScreen();
			CloseBattleScreen ();
			save_screen.SetActive(true);
			if (main_chapters) {
				main_chapters.SetActive (false);
			}
			
			foreach (Transform child in save_screen.transform) {
				if (child.gameObject.name != "Backdrop") {
					Color z_text = child.GetComponent<GUIText>().color;
					Color z_texture = child.GetComponent<GUITexture>().color;
					child.GetComponent<GUIText>().color = new Color (z_text.r, z_text.g, z_text.b, 0);
					child.GetComponent<GUITexture>().color = new Color (z_texture.r, z_texture.g, z_texture.b, 0);
				}
			}			
		}
		
	}
	
	public void LoadSaveState (int num) {
		// In the Navigation scene a slot button saves into slot num and re-enables clicks;
		// elsewhere it loads that slot, and a "Not Found" result returns early, leaving the save
		// panel open.
		if (Application.loadedLevelName == "Navigation") {
			SaveManager save = GameObject.Find("SaveManager").GetComponent<SaveManager>();
			save.SaveState(num);
			NavigationManager manager = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
			manager.clickEnabled = true;
		}
		else {
			SaveManager save = GameObject.Find("SaveManager").GetComponent<SaveManager>();	
			string result = save.LoadState (num);
			if (result == "Not Found") {
				return;
			}
			// gameLoaded is set before the scene change so the flag is already in place when
			// Navigation loads; slots 1 to 8 arrive from Load1 to Load8.
			save.gameLoaded = true;
			Application.LoadLevel ("Navigation");
		}
		save_screen.SetActive(false);
	}
	
	public void Load1 () {
		LoadSaveState (1);
	}
	
	public void Load2 () {
		LoadSaveState (2);
	}
	
	public void Load3 () {
		LoadSaveState (3);
	}
	
	public void Load4 () {
		LoadSaveState (4);
	}
	
	public void Load5 () {
		LoadSaveState (5);
	}
	
	public void Load6 () {
		LoadSaveState (6);
	}
	
	public void Load7 () {
		LoadSaveState (7);
	}
	
	public void Load8 () {
		LoadSaveState (8);
	}
	
	
}

public class CombatSplash : MonoBehaviour {
	public GameObject text;
	public GameObject bg;
	public GameObject spark;

	/// <summary>
	/// Same keep-one-instance rule as ButtonManager's Awake.
	/// </summary>
	void Awake() {
		DontDestroyOnLoad( transform.gameObject );
		if (FindObjectsOfType(GetType()).Length>1) {
			Destroy(gameObject); 
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Stops dialogue input on the "Text" object when one exists, plays a hit sound, shows the
	/// caption with its backdrop and spark, then after one second hides them and loads level.
	/// </summary>
	public void StartCombat(string _text, string level) {
		MainSoundEffectsHelper sound = GameObject.Find("Sounds").GetComponent<MainSoundEffectsHelper>();
		GameObject textblock = GameObject.Find("Text");
		if (textblock) {
			textblock.GetComponent<Dialogue>().canRead = false;
		}
		
		sound.playSound("knife_hit3");
		
		
		text.guiText.text = _text;
		Toggle (true);
			
		StartCoroutine(disable(level));
	}
	
	public void Toggle (bool flag) {
		// The GUIText position is in viewport coordinates, so it is converted to a world point to
		// place the spark over the caption at z 0.
		Vector3 textloc = Camera.main.ViewportToWorldPoint(text.transform.position);
		spark.transform.position = new Vector3(textloc.x, textloc.y, 0);
		text.SetActive (flag);
		bg.SetActive(flag);
		spark.SetActive(flag);
	}
	
	IEnumerator disable (string level) {
		yield return new WaitForSeconds(1.0f);
		Toggle (false);
		Application.LoadLevel(level);
	}
}
