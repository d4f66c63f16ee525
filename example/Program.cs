// The start: points the data folder at a folder of its own (or the one given), loads scene 0 and
// runs the game on typed commands, as a player's taps and keys would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// A command that throws, such as one naming no active object or an unknown key, has its
	/// message printed, and the loop goes on.
	/// </summary>
	public static void Main (string[] args)
	{
		Start (args.Length > 0 ? args [0] : Path.Combine (AppContext.BaseDirectory, "data"));
		Console.WriteLine ("Commands: key K [s], click Panel/Button, hold Panel/Button s, drag dx, wait s, show, quit");
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			try {
				Execute (line);
			} catch (Exception e) {
				Console.WriteLine (e.Message);
			}
		}
	}

	public static void Start (string dataPath)
	{
		// Set before the load, so the scripts woken by it already see the chosen folder.
		Application.persistentDataPath = dataPath;
		Directory.CreateDirectory (dataPath);
		Host.Load (Scene.Build);
		// One frame runs here, so Start has been called on the scene's active scripts before the
		// first command is read.
		Host.Step (1f / 60);
	}

	public static void Execute (string line)
	{
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		float seconds = words.Length > 2 ? float.Parse (words [2]) : 0;
		switch (words [0]) {
		case "key":
			// The key is held for one frame, then for Run of the rest. For key A 1 that is 1 +
			// round(0.983 × 60) = 60 frames held, and with no seconds it is only one.
			KeyCode key = (KeyCode)Enum.Parse (typeof (KeyCode), words [1]);
			Host.SetKey (key, true);
			Host.Step (1f / 60);
			Host.Run (seconds - 1f / 60);
			Host.SetKey (key, false);
			Host.Step (1f / 60);
			break;
		case "click":
			Press (words [1], 0, true);
			break;
		case "hold":
			Press (words [1], seconds, false);
			break;
		case "drag":
			float dx = float.Parse (words [1]);
			// The pointer moves over 21 frames, dx/20 apart: drag 200 moves x by 0, 10, …, 200
			// from the centre, then releases at the end and runs one second.
			Vector3 from = new Vector3 (Screen.width / 2f, Screen.height / 2f);
			for (int i = 0; i <= 20; i++) {
				Host.SetMouse (true, from + new Vector3 (dx * i / 20, 0));
				Host.Step (1f / 60);
			}
			Host.SetMouse (false, from + new Vector3 (dx, 0));
			Host.Run (1f);
			break;
		case "wait":
			Host.Run (float.Parse (words [1]));
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("unknown command: " + words [0]);
			break;
		}
	}

	/// <summary>The pointer on the object, pressed for s seconds, released (a click when asked), then it leaves.</summary>
	static void Press (string path, float seconds, bool click)
	{
		GameObject pressed = Find (path);
		// Hover stays set through the frame of the release and is cleared only after it.
		UICamera.hoveredObject = pressed;
		pressed.SendMessage ("OnPress", true, SendMessageOptions.DontRequireReceiver);
		// A click passes 0 seconds, so its press and release fall in the same frame.
		Host.Run (seconds);
		pressed.SendMessage ("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (click) {
			pressed.SendMessage ("OnClick", null, SendMessageOptions.DontRequireReceiver);
		}
		Host.Step (1f / 60);
		UICamera.hoveredObject = null;
		Host.Step (1f / 60);
	}

	static string PathOf (GameObject go)
	{
		Transform parent = go.transform.parent;
		// Builds the slash path from the root down, the form Show prints and Find reads.
		return parent == null ? go.name : PathOf (parent.gameObject) + "/" + go.name;
	}

	/// <summary>The active object named last in the path, under the others named, in that order.</summary>
	static GameObject Find (string path)
	{
		string[] names = path.Split ('/');
		// The first active match in depth-first order wins, so a path that fits two objects
		// reaches only the first.
		GameObject found = Host.ActiveObjects ().FirstOrDefault (g => g.name == names.Last () && Under (g.transform.parent, names, names.Length - 2));
		if (found == null) {
			throw new ArgumentException ("no active object " + path);
		}
		return found;
	}

	/// <summary>
	/// Names are matched from the end of the path going up, and an ancestor that matches none is
	/// skipped, so Panel/Button finds a Button anywhere below a Panel.
	/// </summary>
	static bool Under (Transform t, string[] names, int i)
	{
		if (i < 0) {
			return true;
		}
		if (t == null) {
			return false;
		}
		return Under (t.parent, names, t.name == names [i] ? i - 1 : i);
	}

	/// <summary>Prints each active object that shows something, then the ship and the fish.</summary>
	static void Show ()
	{
		foreach (GameObject go in Host.ActiveObjects ()) {
			// Takes the first text or sprite name the object has; a slider adds its value, as in
			// Score [0.50].
			string shown = go.GetComponent<UILabel> ()?.text ?? go.GetComponent<UISprite> ()?.spriteName
				?? go.GetComponent<TextMesh> ()?.text ?? go.GetComponent<GUIText> ()?.text;
			UISlider slider = go.GetComponent<UISlider> ();
			if (slider != null) {
				shown = (shown == null ? "" : shown + " ") + "[" + slider.sliderValue.ToString ("0.00") + "]";
			}
			if (!string.IsNullOrEmpty (shown)) {
				Console.WriteLine (PathOf (go) + ": " + shown.Replace ("\n", " | "));
			}
		}
		ShipController ship = GameManager.Instance.mPlayer;
		if (ship != null) {
			ShipTilt tilt = Host.ActiveObjects ().Select (g => g.GetComponent<ShipTilt> ()).FirstOrDefault (t => t != null);
			// For a rotation about z alone, z = sin(θ/2), so θ = 2·asin(z): a z of 0.0872 prints
			// 10 degrees.
			Console.WriteLine ("ship " + GameManager.mCurrentCharId + " at " + ship.transform.position + ", life " + ship.life
				+ (tilt == null ? "" : ", tilt " + (2 * Math.Asin (tilt.transform.localRotation.z) * 180 / Math.PI).ToString ("0") + " degrees"));
		}
		// With no EnemyManager the fish count is 0.
		Console.WriteLine ("fish: " + (EnemyManager.Instance == null ? 0 : EnemyManager.Instance.enemyInWorld.Count (f => f != null)) + ", state " + GameManager.Instance.mGameSate);
	}
}
