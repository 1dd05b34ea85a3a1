/*
 * Checks the main menu: each test boots a fresh engine into Main Menu through Play, seeds
 * PlayerPrefs, presses buttons, and then asserts the loaded level, the active panels, the GUI
 * texts and the stored prefs. Press waits half a second after its click so that delayed actions
 * have run. Bare Play.Click calls check what changes at once, or step frames themselves. Tests run
 * one at a time, because Play.cs disables parallelization over the shared static engine.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>Clicks a button and runs half a second, past the 0.3 s delay of its action.</summary>
	static void Press(string name) {
		Play.Click(name);
		Host.Run(0.5f);
	}

	static bool Shown(string name) {
		// Find returns only active objects, and a UnityEngine.Object converts to false when null,
		// so this is true only while an active object of that name exists.
		return GameObject.Find(name);
	}

	[Fact]
	public void NewGameResetsPrefsAndOpensDialogueAtTheIntro() {
		Play.Boot();
		PlayerPrefs.SetString("Sequence", "3");
		PlayerPrefs.SetInt("RouteA", 4);
		PlayerPrefs.SetInt("Upgrade_SP", 2);
		PlayerPrefs.SetInt("lineNumber", 40);
		PlayerPrefs.SetString("Save0", "old");
		Press("New Game");
		Assert.Equal("Dialogue", Application.loadedLevelName);
		Assert.Equal("intro", GameObject.Find("DialogueManager").GetComponent<DialogueManager>().scriptName);
		Assert.Equal("1", PlayerPrefs.GetString("Sequence"));
		Assert.Equal(10, PlayerPrefs.GetInt("Upgrade_SP"));
		Assert.Equal("01 - The Mechanic", PlayerPrefs.GetString("CurrentLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("newGame"));
		Assert.False(PlayerPrefs.HasKey("RouteA"));
		Assert.False(PlayerPrefs.HasKey("Save0"));
		string[] intro = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources/Scripts/1/intro.txt"));
		// The test expects lines starting with # not to be shown, so the expected text is the
		// first other line and lineNumber is its zero-based index; with two # lines first, that
		// index is 2.
		string first = intro.First(line => !line.StartsWith("#"));
		Assert.Equal(first, Play.Text("Text"));
		Assert.Equal(Array.IndexOf(intro, first), PlayerPrefs.GetInt("lineNumber"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LoadShowsSlotLabelsAndLoadsAFilledSlotOnly() {
		Play.Boot();
		// Slash-separated slot fields: the asserts take the label from s2 and 07 - The Dock, and
		// take Sequence, CurrentLevel, LineText, lineNumber and RouteA from the second, third,
		// ninth, eleventh and thirteenth fields.
		PlayerPrefs.SetString("Save3", "s2/2/07 - The Dock/Kes/city/c/cl/bgm_sad/Kes: Hi/1/14/5/3/1/1");
		Press("Load Game");
		Assert.Equal("S2 | 07\n The Dock", Play.Text("Save3"));
		Assert.Equal("", Play.Text("Save1"));
		Press("Save1");
		Assert.True(Shown("SaveScreen"));
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
		Play.Click("Save3");
		// Steps at most 30 frames until Navigation loads, so the test does not rest on the exact
		// load delay.
		for (int i = 0; i < 30 && Application.loadedLevelName != "Navigation"; i++) Host.Frame();
		Assert.Equal("Navigation", Application.loadedLevelName);
		Assert.False(Shown("SaveScreen"));
		Assert.Equal("2", PlayerPrefs.GetString("Sequence"));
		Assert.Equal("07 - The Dock", PlayerPrefs.GetString("CurrentLevel"));
		Assert.Equal("Kes: Hi", PlayerPrefs.GetString("LineText"));
		Assert.Equal(14, PlayerPrefs.GetInt("lineNumber"));
		Assert.Equal(3, PlayerPrefs.GetInt("RouteA"));
	}

	[Fact]
	public void OptionsShowDefaultsToggleAndKeepTheirValues() {
		Play.Boot();
		Press("Options");
		// Each row holds the button name, the status text object, the default value and the
		// toggled value; the pref key is Options_ plus the button name.
		string[][] options = { new[] { "Control", "Control Preference (S)", "Joystick", "Touch" }, new[] { "Music", "Music (S)", "On", "Off" },
			new[] { "SFX", "SFX (S)", "On", "Off" }, new[] { "Battle", "Battle (S)", "On", "Off" } };
		foreach (string[] o in options) {
			Assert.Equal(o[2], Play.Text(o[1]));
			Assert.Equal(o[2], PlayerPrefs.GetString("Options_" + o[0]));
			Press(o[0]);
			Assert.Equal(o[3], Play.Text(o[1]));
			Assert.Equal(o[3], PlayerPrefs.GetString("Options_" + o[0]));
		}
		// Difficulty cycles from 1 to 7, and the seventh press wraps it back to 1.
		for (int d = 1; d <= 7; d++) {
			Assert.Equal(d.ToString(), Play.Text("Difficulty (S)"));
			Assert.Equal(d, PlayerPrefs.GetInt("Options_Difficulty"));
			Press("Difficulty");
		}
		Assert.Equal("1", Play.Text("Difficulty (S)"));
		Assert.Equal(1, PlayerPrefs.GetInt("Options_Difficulty"));
		Assert.Equal("Combat Dialogue: On", Play.Text("Combat Dialogue"));
		// Clicked without waiting: the label and the int pref change at once, with 0 meaning off.
		Play.Click("Combat Dialogue");
		Assert.Equal("Combat Dialogue: Off", Play.Text("Combat Dialogue"));
		Assert.Equal(0, PlayerPrefs.GetInt("CombatDialogue"));
		// Pressing Options again closes the screen, and reopening it must show the toggled values
		// kept in prefs.
		Press("Options");
		Assert.False(Shown("OptionsScreen"));
		Press("Options");
		foreach (string[] o in options) {
			Assert.Equal(o[3], Play.Text(o[1]));
			Press(o[0]);
			Assert.Equal(o[2], PlayerPrefs.GetString("Options_" + o[0]));
		}
		Play.Click("Combat Dialogue");
		Assert.Equal(1, PlayerPrefs.GetInt("CombatDialogue"));
		Assert.True(GameObject.Find("Music (S)").guiText.color.a >= 1);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BattleMenuSplashesThenLoadsTheBattleOrOpensUpgrades() {
		// Pairs of button and expected level; only Upgrades loads without the splash.
		foreach (string[] pick in new[] { new[] { "Warship", "Battle" }, new[] { "Fighter", "BattleFighter" }, new[] { "Upgrades", "Upgrade" } }) {
			Play.Boot();
			Press("Battles");
			Assert.True(Shown("BattleMenu"));
			Press(pick[0]);
			if (pick[1] != "Upgrade") {
				Assert.Equal("Battle Starting...", Play.Text("SplashText"));
				Assert.Equal("Main Menu", Application.loadedLevelName);
				Assert.Empty(Host.Exceptions);
				Host.Run(1);
				Assert.False(Shown("SplashText"));
			}
			Assert.Equal(pick[1], Application.loadedLevelName);
		}
		Play.Boot();
		Press("Battles");
		// Taps the GUITexture instead of clicking it, so the touch path must start the battle too.
		Play.Tap("Warship");
		Host.Run(1.5f);
		Assert.Equal("Battle", Application.loadedLevelName);
	}

	[Fact]
	public void ExitQuits() {
		Play.Boot();
		Press("Exit");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void EachMenuPanelClosesTheOthersAndTogglesItself() {
		Play.Boot();
		Press("Options");
		Press("Battles");
		Assert.True(Shown("BattleMenu"));
		Assert.False(Shown("OptionsScreen"));
		Press("Load Game");
		Assert.True(Shown("SaveScreen"));
		Assert.False(Shown("BattleMenu"));
		Press("Options");
		Assert.False(Shown("SaveScreen"));
		Press("Battles");
		// A second press on the open panel closes it.
		Press("Battles");
		Assert.False(Shown("BattleMenu"));
		Assert.Empty(Host.Exceptions);
	}
}
