// Drives the game as the start does: through the example's levels, with the player's input.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	/// <summary>A fresh engine, started at the Initialize level; returns in the Main Menu.</summary>
	public static void Boot() {
		Host.Reset(1);
		Levels.Start();
		Host.Frame();
	}

	/// <summary>Loads a level directly, as the scripts do, and runs a frame so that its objects start.</summary>
	public static void Load(string level) {
		Application.LoadLevel(level);
		Host.Frame();
		Host.Frame();
	}

	public static void Click(string name) {
		GameObject target = GameObject.Find(name);
		Assert.True(target, "no active object named " + name);
		Host.Click(target);
	}

	/// <summary>Taps the middle of an active GUI element.</summary>
	public static void Tap(string name) {
		GUITexture texture = GameObject.Find(name).guiTexture;
		Rect inset = texture.pixelInset;
		Host.Tap(texture.transform.position.x * Screen.width + inset.x + inset.width / 2, texture.transform.position.y * Screen.height + inset.y + inset.height / 2);
	}

	public static string Text(string name) {
		return GameObject.Find(name).guiText.text;
	}
}
