// The host's part: lays out each level that the scripts load, as its scene would, with the objects
// the scripts look up by name, tag and type, and the inspector values they need.
using System.Reflection;
using UnityEngine;

public static partial class Levels {
	/// <summary>Sets the layout hook and loads the first level, Initialize.</summary>
	public static void Start() {
		Host.LevelLayout = Layout;
		Application.LoadLevel("Initialize");
		Host.Frame();
	}

	static void Layout(string level) {
		switch (level) {
			case "Initialize":
				Make("Initialize").AddComponent<Initialize>();
				break;
			case "Main Menu":
				MainMenu();
				break;
			case "Dialogue":
				DialogueLevel();
				break;
			case "Navigation":
				Navigation();
				break;
			case "Battle":
			case "BattleFighter":
				Battle(level == "BattleFighter");
				break;
			case "Upgrade":
			case "Upgrade_Fighters":
				Upgrade(level == "Upgrade_Fighters");
				break;
		}
	}

	/// <summary>An object at a position; GUI elements take it as a fraction of the screen.</summary>
	public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	public static GUIText Label(string name, string text, Transform parent = null, float x = 0, float y = 0) {
		GUIText label = Make(name, parent, x, y).AddComponent<GUIText>();
		label.text = text;
		return label;
	}

	/// <summary>A GUI button 160 by 60 pixels that calls the ButtonManager's action with a beep.</summary>
	public static GameObject Button(string name, string action, Transform parent = null, float x = 0, float y = 0) {
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 160, 60);
		go.AddComponent<GUIText>().text = name;
		ButtonFadeOnClick button = go.AddComponent<ButtonFadeOnClick>();
		button.action = action;
		button.sound = "beep";
		return go;
	}

	public static GameObject Camera(float x = 0, float y = 0) {
		GameObject go = Make("Main Camera", null, x, y);
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		go.AddComponent<GUILayer>();
		return go;
	}

	/// <summary>Fills every AudioClip field of the component with a clip named after the field.</summary>
	public static void Clips(Component component) {
		foreach (FieldInfo field in component.GetType().GetFields()) {
			if (field.FieldType == typeof(AudioClip)) field.SetValue(component, new AudioClip { name = field.Name });
		}
	}
}
