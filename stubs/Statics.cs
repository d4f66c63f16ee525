// Stand-in for the Unity engine's static services (UnityEngine): Time, Input, PlayerPrefs (kept
// in a file under Application.persistentDataPath), Application, Screen, QualitySettings, Debug
// and Handheld (the device's vibration, printed).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode> (), prev = new HashSet<KeyCode> ();
		internal static bool mouse, mousePrev;
		public static Vector3 mousePosition;
		public static bool GetKey (KeyCode key) { return held.Contains (key); }
		public static bool anyKeyDown { get { return held.Except (prev).Any () || GetMouseButtonDown (0); } }
		public static bool GetMouseButton (int button) { return mouse; }
		public static bool GetMouseButtonDown (int button) { return mouse && !mousePrev; }
		public static bool GetMouseButtonUp (int button) { return !mouse && mousePrev; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values {
			get {
				if (values == null || loadedFrom != Application.persistentDataPath) {
					loadedFrom = Application.persistentDataPath;
					values = File.Exists (FilePath)
						? File.ReadAllLines (FilePath).Select (l => l.Split ('\t')).ToDictionary (p => p [0], p => p [1])
						: new Dictionary<string, string> ();
				}
				return values;
			}
		}

		// Values are kept with a type mark: i for int, s for string, as the engine keeps them apart.
		public static int GetInt (string key, int defaultValue = 0)
		{
			string v;
			return Values.TryGetValue (key, out v) && v [0] == 'i' ? int.Parse (v.Substring (1)) : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "")
		{
			string v;
			return Values.TryGetValue (key, out v) && v [0] == 's' ? v.Substring (1) : defaultValue;
		}

		public static void SetInt (string key, int value) { Values [key] = "i" + value; }
		public static void SetString (string key, string value) { Values [key] = "s" + value; }

		public static void Save ()
		{
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllLines (FilePath, Values.Select (p => p.Key + "\t" + p.Value));
		}
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string persistentDataPath = Environment.CurrentDirectory;

		/// <summary>At the end of the frame: every root object not kept is destroyed and scene 0 built again.</summary>
		public static void LoadLevel (int index) { Host.pendingLoad = true; }

		public static void OpenURL (string url) { Debug.Log ("open: " + url); }
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Handheld
	{
		public static void Vibrate () { Debug.Log ("(vibrate)"); }
	}
}
