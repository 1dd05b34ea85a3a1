// Stand-in for the game engine: time, input, screen, preferences, levels, resources and logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;

		/// <summary>
		/// A frame always lasts a fixed 1/60 second scaled by timeScale, instead of the measured
		/// frame time Unity reports.
		/// </summary>
		public static float deltaTime { get { return Host.inFixed ? 0.02f : Host.FrameStep * timeScale; } }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Input {
		internal static Touch[] touchList = new Touch[0];
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

		public static Touch GetTouch(int index) { return touchList[index]; }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		/// <summary>
		/// Only Fire1 is known, read from the first touch; any other name gives false, where Unity
		/// reads the buttons set up in its input settings.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && touchCount > 0 && touchList[0].phase == TouchPhase.Began; }

		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && touchCount > 0 && touchList[0].phase == TouchPhase.Ended; }

		internal static void Set(Vector2 position, TouchPhase phase) { touchList = new[] { new Touch { position = position, phase = phase } }; }

		internal static void Clear() {
			touchList = new Touch[0];
			keys.Clear();
		}
	}

	public static class Screen {
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	/// <summary>Kept in memory; read at first use from PlayerPrefs.txt in the working directory, written by Save.</summary>
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs {
			get {
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(FileName)) {
					foreach (string line in File.ReadAllLines(FileName)) {
						string[] part = line.Split('\t');
						prefs[part[0]] = part[1] == "i" ? int.Parse(part[2]) : Uri.UnescapeDataString(part[2]);
					}
				}
				return prefs;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue) {
			object value;
			return Prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) { Prefs[key] = value; }

		public static string GetString(string key) {
			object value;
			return Prefs.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetString(string key, string value) { Prefs[key] = value; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static void DeleteKey(string key) { Prefs.Remove(key); }

		public static void DeleteAll() { Prefs.Clear(); }

		/// <summary>
		/// Nothing reaches the file unless Save is called, whereas Unity also saves preferences
		/// when the application quits.
		/// </summary>
		public static void Save() {
			File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i\t" + p.Value : "s\t" + Uri.EscapeDataString((string)p.Value))));
		}

		internal static void Clear() { prefs = new Dictionary<string, object>(); }
	}

	public static class Application {
		public static int targetFrameRate = -1;
		internal static string pendingLevel;
		internal static bool quit;
		static readonly List<string> levels = new List<string>();

		public static string loadedLevelName { get; private set; } = "";
		/// <summary>Levels are numbered in the order they are first loaded.</summary>
		public static int loadedLevel { get; private set; }

		public static void LoadLevel(string name) { pendingLevel = name; }

		public static void LoadLevel(int index) { LoadLevel(levels[index]); }

		public static void Quit() { quit = true; }

		internal static void Loaded(string name) {
			if (!levels.Contains(name)) levels.Add(name);
			loadedLevelName = name;
			loadedLevel = levels.IndexOf(name);
		}

		internal static void Clear() {
			targetFrameRate = -1;
			pendingLevel = null;
			quit = false;
			loadedLevelName = "";
			loadedLevel = 0;
		}
	}

	/// <summary>Reads the folder Resources beside the program: a .txt file gives a TextAsset, another file a blank placeholder.</summary>
	public static class Resources {
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			Object asset;
			if (file.EndsWith(".txt")) asset = new TextAsset(File.ReadAllText(file));
			else if (type != typeof(Object)) asset = (Object)Activator.CreateInstance(type);
			else if (file.EndsWith(".wav") || file.EndsWith(".ogg") || file.EndsWith(".mp3")) asset = new AudioClip();
			else asset = new Texture2D();
			asset.name = Path.GetFileName(path);
			return type.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public static class Debug {
		public static bool isDebugBuild { get; internal set; } = true;

		public static void Log(object message) { Console.Error.WriteLine(message); }

		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}
}
