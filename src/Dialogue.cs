/*
 * Dialogue reads the story script for the current Sequence into memory, then moves through it line
 * by line. The read position lives in currentLine and is copied to PlayerPrefs "lineNumber" at
 * every line, so a later Initialize resumes from the saved line. Initialize must run first: it
 * loads the lines, restores the saved background and music when continuing, and reads the first
 * entry. After that, Update reads the next entry on a click or Enter, but only while canRead is
 * set. canRead is cleared by a route menu, the backlog view and the end of the story, which hands
 * the unlock to the DialogueManager and loads Navigation.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads the story script named by the DialogueManager one entry a line: spoken and narrated lines,
/// and the #bg, #bgm, #route, #goto, #battle and #end commands. In battle scenes it only shows
/// messages.
/// </summary>
public class Dialogue : MonoBehaviour {

	/// <summary>
	/// Update reads nothing while this is false; it is cleared while the route menu or backlog is
	/// showing and after EndStory.
	/// </summary>
	public bool canRead;
	public bool inRouteSection;
	/// <summary>
	/// Index into lines of the next entry to read, not of the one on screen.
	/// </summary>
	public int currentLine;
	public GameObject menu_routes;

	/// <summary>
	/// Empty until Initialize; a readNextLine call before that finds no lines and goes straight to
	/// EndStory(null, 0).
	/// </summary>
	private string[] lines = new string[0];
	/// <summary>
	/// Every shown line is added and none are removed; DisplayBacklog shows only the last ten.
	/// </summary>
	private List<string> backlog = new List<string>();
	private string shownText = string.Empty;

	void Start () {
		// In battle levels Initialize is never called, so no script is loaded and only showText is
		// used.
		if (Application.loadedLevelName == "Dialogue") {
			Initialize();
		}
	}

	void Update () {
		if (Application.loadedLevelName != "Dialogue" || !canRead) {
			return;
		}
		// Fire1 counts on release, the Enter keys on press.
		if (Input.GetButtonUp("Fire1") || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
			readNextLine();
		}
	}

	public void Initialize () {
		DialogueManager manager = GameObject.Find("DialogueManager").GetComponent<DialogueManager>();
		// The script path is "Scripts/<Sequence pref>/<scriptName>", taken from the
		// DialogueManager that the persistent objects place.
		TextAsset script = Resources.Load<TextAsset>("Scripts/" + PlayerPrefs.GetString("Sequence") + "/" + manager.scriptName);
		// Carriage returns are dropped and trailing newlines trimmed, so "a\r\nb\r\n" gives ["a",
		// "b"] with no empty last entry.
		lines = script.text.Replace("\r", string.Empty).TrimEnd('\n').Split('\n');
		// GetInt gives 0 when the key is unset, so a fresh story starts at the first line.
		currentLine = PlayerPrefs.GetInt("lineNumber");
		menu_routes.SetActive(false);
		canRead = true;
		inRouteSection = false;
		if (PlayerPrefs.GetInt("continue") == 1) {
			if (PlayerPrefs.HasKey("currentBG")) {
				SetBackground(PlayerPrefs.GetString("currentBG"));
			}
			if (PlayerPrefs.HasKey("currentBGM")) {
				PlayMusic(PlayerPrefs.GetString("currentBGM"));
			}
		}
		readNextLine();
	}

	/// <summary>
	/// Commands carry on to the next entry; a text line, a route menu, a battle or the end stops.
	/// </summary>
	public void readNextLine () {
		inRouteSection = false;
		while (currentLine < lines.Length) {
			string line = lines[currentLine];
			// The index is saved before it is advanced, so resuming from lineNumber reads and
			// shows this same line again.
			PlayerPrefs.SetInt("lineNumber", currentLine);
			currentLine++;
			if (!line.StartsWith("#")) {
				// The line splits at the first ": " only, so "Pilot: Go: now" gives the speaker
				// "Pilot" and the text "Go: now"; a line with no ": " is narration.
				int colon = line.IndexOf(": ");
				if (colon < 0) {
					showText(string.Empty, line);
				} else {
					showText(line.Substring(0, colon), line.Substring(colon + 2));
				}
				PlayerPrefs.SetString("LineText", shownText);
				return;
			}
			string[] words = line.Split(' ');
			if (words[0] == "#bg") {
				SetBackground(words[1]);
			} else if (words[0] == "#bgm") {
				PlayMusic(words[1]);
			} else if (words[0] == "#goto") {
				// The target is an absolute zero-based index into lines; reading then carries on
				// from there.
				currentLine = int.Parse(words[1]);
			} else if (words[0] == "#route") {
				ShowRoutes();
				return;
			} else if (words[0] == "#battle" && PlayerPrefs.GetString("Options_Battle") != "Off") {
				CombatStateManager combat = GameObject.Find("CombatStateManager").GetComponent<CombatStateManager>();
				combat.fromDialogue = true;
				combat.StartCombat(words[1], words[2], int.Parse(words[3]));
				return;
			} else if (words[0] == "#end") {
				// The location runs from after "#end " up to the last space, so it may hold
				// spaces: "#end 02 - The Docks 3" gives "02 - The Docks" and 3.
				int number = line.LastIndexOf(' ');
				EndStory(line.Substring(5, number - 5), int.Parse(line.Substring(number + 1)));
				return;
			}
		}
		// Running off the end of the script finishes the story without an unlock.
		EndStory(null, 0);
	}

	/// <summary>
	/// Fills one route button per #route line in the run: "#route TYPE LINE TEXT".
	/// </summary>
	private void ShowRoutes () {
		// The #route line that was just read; the run of route lines starts here.
		int option = currentLine - 1;
		foreach (Transform child in menu_routes.transform) {
			// The split is limited to four parts so the option text keeps its spaces. Buttons
			// beyond the run are hidden: with two #route lines, the third button is switched off.
			string[] words = option < lines.Length && lines[option].StartsWith("#route ") ? lines[option].Split(new char[] {' '}, 4) : null;
			child.gameObject.SetActive(words != null);
			if (words != null) {
				Menu_Route_Btn button = child.GetComponent<Menu_Route_Btn>();
				button.type = words[1];
				button.routeNumber = int.Parse(words[2]);
				button.textValue.text = words[3];
				option++;
			}
		}
		// Reading resumes after the last #route line used.
		currentLine = option;
		menu_routes.SetActive(true);
		canRead = false;
		inRouteSection = true;
	}

	private void SetBackground (string background) {
		GameObject.Find("background").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/Backgrounds/" + background);
		PlayerPrefs.SetString("currentBG", background);
	}

	private void PlayMusic (string music) {
		// MonoBehaviour.Invoke calls the helper's method whose name is the music string.
		GameObject.Find("Sounds").GetComponent<MainSoundEffectsHelper>().Invoke(music, 0f);
		PlayerPrefs.SetString("currentBGM", music);
	}

	/// <summary>
	/// A null location finishes the story without unlocking a node.
	/// </summary>
	private void EndStory (string location, int number) {
		DialogueManager manager = GameObject.Find("DialogueManager").GetComponent<DialogueManager>();
		if (location != null) {
			manager.unlockNext = true;
			manager.unlockLocation = location;
			manager.unlockNumber = number;
		}
		manager.finished = true;
		canRead = false;
		Application.LoadLevel("Navigation");
	}

	public void showText (string name, string text) {
		// Outside the Dialogue level, a CombatDialogue pref of 0 silences messages; when unset it
		// defaults to 1, so they are shown.
		if (Application.loadedLevelName != "Dialogue" && PlayerPrefs.GetInt("CombatDialogue", 1) == 0) {
			return;
		}
		shownText = name == string.Empty ? text : name + ": " + text;
		guiText.text = shownText;
		backlog.Add(shownText);
	}

	public void DisplayBacklog () {
		canRead = false;
		// With 25 entries, first is 15, and entries 15 to 24 are shown.
		int first = Mathf.Max(0, backlog.Count - 10);
		guiText.text = string.Join("\n", backlog.GetRange(first, backlog.Count - first).ToArray());
	}

	public void DestroyBacklog () {
		// Puts back the current line that the backlog covered.
		canRead = true;
		guiText.text = shownText;
	}
}
