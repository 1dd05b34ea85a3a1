// The host's part: the persistent objects, placed in every level that uses them. The first copies
// live on across loads; a later copy removes itself, as the scripts intend.
using UnityEngine;

public static partial class Levels {
	/// <summary>
	/// Each option gets a label and a button whose action is "Options_" plus the name.
	/// </summary>
	static readonly string[] options = { "Control", "Difficulty", "Music", "SFX", "Battle" };

	static void Persistent() {
		GameObject save = Make("SaveManager");
		// The Serializer is added first so SaveManager can be handed it.
		Serializer serializer = save.AddComponent<Serializer>();
		save.AddComponent<SaveManager>().serializer = serializer;
		save.AddComponent<SaveWrapper>();
		// The story starts from the "intro" script.
		Make("DialogueManager").AddComponent<DialogueManager>().scriptName = "intro";
		// Starts with an empty ship list, not null.
		Make("CombatStateManager").AddComponent<CombatStateManager>().ships = new string[0];
		Make("OptionsWrapper").AddComponent<OptionsWrapper>();

		GameObject splash = Make("CombatSplash");
		CombatSplash combatSplash = splash.AddComponent<CombatSplash>();
		combatSplash.text = Label("SplashText", "", splash.transform, 0.4f, 0.5f).gameObject;
		combatSplash.bg = Make("SplashBackground", splash.transform);
		combatSplash.bg.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 1280, 720);
		combatSplash.spark = Make("Spark", splash.transform);
		combatSplash.spark.AddComponent<SpriteRenderer>();
		// Only the splash's children are hidden; the CombatSplash root stays active.
		foreach (Transform child in splash.transform) child.gameObject.SetActive(false);

		GameObject sounds = Make("Sounds");
		sounds.AddComponent<AudioSource>();
		// Dialogue.PlayMusic invokes methods on this helper by name.
		Clips(sounds.AddComponent<MainSoundEffectsHelper>());

		GameObject buttons = Make("ButtonManager");
		ButtonManager manager = buttons.AddComponent<ButtonManager>();
		manager.previousScene = "Main Menu";
		manager.main_title = Make("Title", buttons.transform, 0.4f, 0.9f);
		manager.main_title.AddComponent<GUITexture>();

		manager.save_screen = Panel("SaveScreen", buttons.transform);
		for (int i = 1; i <= 8; i++) {
			// Eight slots in two columns (x 0.3 and 0.55) and four rows; slot 5 has (5 - 1) % 2 =
			// 0 and (5 - 1) / 2 = 2, so it sits at (0.3, 0.4).
			Button("Save" + i, "Load", manager.save_screen.transform, 0.3f + (i - 1) % 2 * 0.25f, 0.7f - (i - 1) / 2 * 0.15f).AddComponent<SaveSlotLabel>();
		}

		manager.main_options = Panel("OptionsScreen", buttons.transform);
		for (int i = 0; i < options.Length; i++) {
			// Control's label is "Control Preference (S)" and the others are "<name> (S)"; the
			// rows step down from y 0.8 by 0.12.
			Label(options[i] == "Control" ? "Control Preference (S)" : options[i] + " (S)", "", manager.main_options.transform, 0.5f, 0.8f - i * 0.12f).gameObject.AddComponent<GUITextFadeIn>();
			Button(options[i], "Options_" + options[i], manager.main_options.transform, 0.3f, 0.8f - i * 0.12f);
		}
		GameObject combatDialogue = Make("Combat Dialogue", manager.main_options.transform, 0.3f, 0.2f);
		combatDialogue.AddComponent<GUIText>();
		combatDialogue.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 320, 60);
		combatDialogue.AddComponent<Battle_Dialogue_OnOff>();
		combatDialogue.AddComponent<GUITextFadeIn>();

		manager.main_battleMenu = Panel("BattleMenu", buttons.transform);
		manager.main_battleMenu.AddComponent<BattleMenu>();
		Button("Fighter", "BattleMenu_Fighter", manager.main_battleMenu.transform, 0.3f, 0.6f);
		Button("Warship", "BattleMenu_Warship", manager.main_battleMenu.transform, 0.5f, 0.6f);
		Button("Upgrades", "BattleMenu_Upgrades", manager.main_battleMenu.transform, 0.7f, 0.6f);

		// The chapters panel is named "Buttons".
		manager.main_chapters = Panel("Buttons", buttons.transform);
		manager.main_chapters.AddComponent<MenuButtons>();
		for (int i = 0; i < 7; i++) {
			GameObject chapter = Make("Chapter " + (i + 1), manager.main_chapters.transform, 0.1f + i * 0.12f, 0.5f);
			chapter.AddComponent<GUITexture>();
			chapter.AddComponent<GUIText>().text = "Chapter " + (i + 1);
			// chapterReference runs from 0 to 6 while the names run from Chapter 1 to 7.
			chapter.AddComponent<Button_ChapterSelect>().chapterReference = i;
		}
	}

	/// <summary>An inactive panel with a full-screen backdrop behind its children.</summary>
	static GameObject Panel(string name, Transform parent) {
		GameObject panel = Make(name, parent);
		// The backdrop is the panel's first child, so it lies under every child added later.
		Make("Backdrop", panel.transform).AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 1280, 720);
		// Returned inactive; callers fill it while it is hidden.
		panel.SetActive(false);
		return panel;
	}
}
