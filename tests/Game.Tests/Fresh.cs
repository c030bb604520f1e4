using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the engine stand-in afresh for a test, with the game's static state as a new process has it,
// no PlayerPrefs file, and the scenes built as the Player builds them.
public static class Fresh {
	public static void Start(int scene = 0) {
		foreach (Type t in typeof(GameLoader).Assembly.GetTypes()) {
			if (t.Namespace == "UnityEngine" || t.ContainsGenericParameters) continue;
			ResetStatics(t);
		}
		ResetStatics(typeof(Singleton<GameData>));
		Engine.Reset();
		Engine.BuildScene = Scenes.Build;
		Application.LoadLevel(scene);
		Engine.Step();
	}

	static void ResetStatics(Type t) {
		foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
	}

	public static void Wait(float seconds) { Engine.Run(seconds); }

	public static void Click(string name) {
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, name + " is not shown");
		go.SendMessage("OnClick");
		Engine.Step();
	}
}
