// The start: runs the game's levels at 60 frames a second and feeds it the player's input from
// standard input, one command a line: click NAME, tap X Y, key KEYCODE, wait SECONDS, quit. After
// each it prints the level's name and the text of each active GUIText that has text.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	public static void Main() {
		Levels.Start();
		Print();
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : "";
			switch (words[0]) {
				case "click":
					GameObject target = GameObject.Find(rest);
					if (target) Host.Click(target);
					else Console.WriteLine("nothing active is named " + rest);
					break;
				case "tap":
					string[] xy = rest.Split(' ');
					Host.Tap(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
					break;
				case "key":
					Host.Key(Enum.Parse<KeyCode>(rest));
					break;
				case "wait":
					Host.Run(float.Parse(rest, CultureInfo.InvariantCulture));
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					Console.WriteLine("commands: click NAME, tap X Y, key KEYCODE, wait SECONDS, quit");
					break;
			}
			Print();
		}
		PlayerPrefs.Save();
	}

	static void Print() {
		Console.WriteLine("[" + Application.loadedLevelName + "]");
		foreach (GUIText label in UnityEngine.Object.FindObjectsOfType(typeof(GUIText))) {
			if (label.text != "") Console.WriteLine("  " + label.name + ": " + label.text.Replace("\n", " | "));
		}
	}
}
