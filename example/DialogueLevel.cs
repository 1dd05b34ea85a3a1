// The host's part: the Dialogue level, where the story is read.
using UnityEngine;

public static partial class Levels {
	/// <summary>
	/// Dialogue.Start calls Initialize in this level, which switches menu_routes off, so
	/// menu_routes must be set here.
	/// </summary>
	static void DialogueLevel() {
		Persistent();
		Camera();
		Make("background").AddComponent<SpriteRenderer>();
		GameObject text = Make("Text", null, 0.05f, 0.25f);
		text.AddComponent<GUIText>();
		Dialogue dialogue = text.AddComponent<Dialogue>();
		dialogue.menu_routes = Make("Routes");
		for (int i = 0; i < 3; i++) {
			// Three route buttons at y 0.7, 0.55 and 0.4. ShowRoutes fills them in child order and
			// hides any it does not use.
			GameObject option = Make("Route" + (i + 1), dialogue.menu_routes.transform, 0.3f, 0.7f - i * 0.15f);
			Menu_Route_Btn route = option.AddComponent<Menu_Route_Btn>();
			route.GUIValue = option.AddComponent<GUITexture>();
			route.GUIValue.pixelInset = new Rect(0, 0, 480, 80);
			route.textValue = option.AddComponent<GUIText>();
			route.reader = dialogue;
		}
		// Kept hidden until a #route line shows it.
		dialogue.menu_routes.SetActive(false);
		Button("Backlog", "Dialogue_Backlog", null, 0.85f, 0.9f);
		Button("Map", "Main_Navigation", null, 0.85f, 0.8f);
		Button("Chapters", "Main_Chapters", null, 0.85f, 0.7f);
		Button("Save", "SaveScreen", null, 0.85f, 0.6f);
		// The ad object sits on its own, with no position.
		Make("Ads").AddComponent<cbAdObject>();
	}
}
