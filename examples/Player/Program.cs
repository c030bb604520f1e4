/*
 * Runs the game headless from text commands. Main loads scene 0 with the chosen prefs file and
 * steps once, then passes each stdin line to Command until input ends or the game quits. Command
 * turns words into the NGUI messages and input the game reads, stepping the engine after clicks,
 * keys and each drag frame. Target and Clickable check enabled colliders and buttons; PrintScreen
 * walks active roots depth-first and groups label text and clickable names by their nearest
 * WindowBase.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The host: starts the game as Unity's player would and feeds it commands read from stdin.
public static class Program {
	static void Main(string[] args) {
		string prefs = "PlayerPrefs.json";
		// A trailing --prefs with no value is ignored; when several are given, the last one wins.
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--prefs")
				prefs = args[i + 1];

		Engine.Reset(prefs);
		Engine.BuildScene = Scenes.Build;
		Screen.width = 800;
		Screen.height = 480;
		Application.LoadLevel(0);
		Engine.Step();

		string line;
		// The loop ends at end of input, or when Command returns false after a quit.
		while ((line = Console.ReadLine()) != null && Command(line)) {}
		if (!Engine.QuitRequested)
			Application.Quit();
	}

	/// <summary>Runs one command line; false once the game quits.</summary>
	public static bool Command(string line) {
		// Splits into at most two words, so the argument keeps its inner spaces: "drag Track Piece
		// 30" gives "drag" and "Track Piece 30".
		string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return true;
		string arg = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0]) {
		case "click":
			if (Target(arg) is GameObject c) {
				// DontRequireReceiver lets objects without a handler take the message without an
				// error.
				c.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
				Engine.Step();
			}
			break;
		case "press":
		case "release":
			if (Target(arg) is GameObject p)
				p.SendMessage("OnPress", w[0] == "press", SendMessageOptions.DontRequireReceiver);
			break;
		case "key":
			if (Enum.TryParse(arg, out KeyCode key)) {
				Input.PressKey(key);
				Engine.Step();
			} else
				Console.WriteLine("unknown key " + arg);
			break;
		case "drag":
			// The last space separates the name from the distance, so "Slider 50" moves 5 a frame
			// over 10 frames.
			int space = arg.LastIndexOf(' ');
			if (space > 0 && Target(arg.Substring(0, space)) is GameObject d)
				Drag(d, Enumerable.Repeat(Number(arg.Substring(space + 1)) / DragFrames, DragFrames).ToArray());
			break;
		case "tilt":
			// Stays in force until the next tilt.
			Input.acceleration = new Vector3(Number(arg), 0, 0);
			break;
		case "wait":
			Engine.Run(Number(arg));
			break;
		case "screen":
			PrintScreen();
			break;
		case "quit":
			Application.Quit();
			break;
		default:
			Console.WriteLine("unknown command " + w[0]);
			break;
		}
		return !Engine.QuitRequested;
	}

	// The drag command spreads its move over DragFrames frames.
	const int DragFrames = 10;

	// As NGUI sends a horizontal drag: press, drag start, one move a frame, drag end, release.
	public static void Drag(GameObject go, float[] moves) {
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnDragStart", null, SendMessageOptions.DontRequireReceiver);
		foreach (float dx in moves) {
			go.SendMessage("OnDrag", new Vector2(dx, 0), SendMessageOptions.DontRequireReceiver);
			Engine.Step();
		}
		go.SendMessage("OnDragEnd", null, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		Engine.Step();
	}

	static float Number(string s) {
		// On text that does not parse, TryParse leaves f at 0, so a bad number counts as zero.
		float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f);
		return f;
	}

	// The object NGUI's UICamera would send to, or null (said why) when it would not.
	// NAME#N picks the Nth active object of that name, in scene order (e.g. the level buttons).
	static GameObject Target(string name) {
		int hash = name.LastIndexOf('#');
		// A non-number after # gives null, which is then reported as "no object".
		GameObject go = hash < 0 ? GameObject.Find(name)
			: int.TryParse(name.Substring(hash + 1), out int n) ? Nth(name.Substring(0, hash), n) : null;
		if (go == null) {
			Console.WriteLine("no object " + name);
			return null;
		}
		Collider col = go.GetComponent<Collider>();
		UIButton button = go.GetComponent<UIButton>();
		// An object with neither a collider nor a button still passes.
		if ((col != null && !col.enabled) || (button != null && (!button.enabled || !button.isEnabled))) {
			Console.WriteLine(name + " is not clickable");
			return null;
		}
		return go;
	}

	static GameObject Nth(string name, int n) {
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
			if (t.name == name && --n == 0)
				return t.gameObject;
		return null;
	}

	// Each shown window (or root) with its labels' text and its clickable objects.
	static void PrintScreen() {
		List<string> groups = new List<string>();
		Dictionary<string, List<string>> lines = new Dictionary<string, List<string>>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
			if (t.parent == null && t.gameObject.activeSelf)
				Visit(t, t.name, groups, lines);
		foreach (string g in groups) {
			Console.WriteLine("[" + g + "]");
			foreach (string l in lines[g])
				Console.WriteLine("  " + l);
		}
	}

	static void Visit(Transform t, string group, List<string> groups, Dictionary<string, List<string>> lines) {
		if (!t.gameObject.activeSelf)
			return;
		// Later descendants go under this name until a deeper WindowBase takes over; windows with
		// the same name share one group.
		if (t.GetComponent<WindowBase>() != null)
			group = t.name;
		List<string> found = new List<string>();
		UILabel label = t.GetComponent<UILabel>();
		if (label != null && label.enabled)
			found.Add("label " + t.name + ": \"" + label.text + "\"");
		if (Clickable(t.gameObject))
			found.Add("button " + t.name);
		// A group is listed only once it has a line, so empty windows are not printed.
		if (found.Count > 0) {
			if (!lines.ContainsKey(group)) {
				groups.Add(group);
				lines[group] = new List<string>();
			}
			lines[group].AddRange(found);
		}
		foreach (Transform child in t)
			Visit(child, group, groups, lines);
	}

	static bool Clickable(GameObject go) {
		Collider col = go.GetComponent<Collider>();
		UIButton button = go.GetComponent<UIButton>();
		Renderer drawn = go.GetComponent<Renderer>();
		// Unlike Target, this requires a collider, and a disabled Renderer also excludes the
		// object.
		if (col == null || !col.enabled || (button != null && (!button.enabled || !button.isEnabled)) || (drawn != null && !drawn.enabled))
			return false;
		foreach (Component c in go.GetComponents<Component>())
			if (c is UIButtonMessage || c is UIEventListener || c is UIButton || HasOnClick(c.GetType()))
				return true;
		return false;
	}

	static bool HasOnClick(Type type) {
		// DeclaredOnly sees one class at a time, so walking the base types finds an OnClick
		// declared in any base class.
		for (; type != null; type = type.BaseType)
			if (type.GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) != null)
				return true;
		return false;
	}
}
