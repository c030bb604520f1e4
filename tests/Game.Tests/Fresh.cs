using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the engine stand-in afresh for a test, with the game's static state as a new process has it
// and the scenes built as the Player builds them; commands go through the Player's own.
public static class Fresh {
	public static void Start(string prefsFile = null) {
		foreach (Type t in typeof(GameLoader).Assembly.GetTypes())
			if (t.Namespace != "UnityEngine" && !t.ContainsGenericParameters) ResetStatics(t);
		ResetStatics(typeof(Singleton<GameData>));
		Engine.Reset(prefsFile);
		Engine.BuildScene = Scenes.Build;
		Application.LoadLevel(0);
		Engine.Step();
	}

	static void ResetStatics(Type t) {
		foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
	}

	public static void Do(params string[] commands) {
		foreach (string c in commands) Program.Command(c);
	}

	public static WindowName Current { get { return UIManager.Instance.currentWin.winName; } }
	public static bool Shown(string name) { return GameObject.Find(name) != null; }
}
