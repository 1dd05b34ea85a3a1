// The host's part: the Main Menu level.
using UnityEngine;

public static partial class Levels {
	/// <summary>
	/// Five buttons at x 0.05, stepping down by 0.1 from y 0.7.
	/// </summary>
	static void MainMenu() {
		Persistent();
		Camera();
		Button("New Game", "Main_New", null, 0.05f, 0.7f);
		Button("Load Game", "SaveScreen", null, 0.05f, 0.6f);
		Button("Battles", "Main_Battles", null, 0.05f, 0.5f);
		Button("Options", "Main_Options", null, 0.05f, 0.4f);
		Button("Exit", "Main_Exit", null, 0.05f, 0.3f);
	}
}
