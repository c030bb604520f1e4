using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the engine stand-in afresh for a test, with the game's static state as a new process has it
// and the scenes built as the Player builds them; commands go through the Player's own.
public static class Fresh {
	static List<KeyValuePair<FieldInfo, object>> initial;

	public static void Start(string prefsFile = null) {
		if (initial == null) {
			initial = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(GameLoader).Assembly.GetTypes().Concat(new[] { typeof(Singleton<GameData>) })) {
				if (t.Namespace == "UnityEngine" || t.ContainsGenericParameters) continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null)));
			}
		}
		foreach (var p in initial) p.Key.SetValue(null, p.Value is Array ? ((Array)p.Value).Clone() : p.Value);
		Engine.Reset(prefsFile);
		Engine.BuildScene = Scenes.Build;
		Application.LoadLevel(0);
		Engine.Step();
	}

	/// <summary>A fresh start past the tutorial and the title's splash, then the level's race loaded through
	/// the Loading scene, as LevelInfoWin.GameStart does, with Random seeded after GameData's clock seed.</summary>
	public static void Race(int level, int seed, ControlType control) {
		Start();
		PlayerData.controlType = control;
		Do("wait 4");
		PlayerPrefs.SetInt("PlayerTutorialState", (int)PlayerTutorialState.Finished);
		GlobalData.SelectedLevel = level;
		SceneManager.MoveToGameScene(GameData.Instance.GetLevelScene(level));
		UnityEngine.Random.seed = seed;
		Do("wait 0.2");
	}

	public static void Do(params string[] commands) {
		foreach (string c in commands) Program.Command(c);
	}

	public static WindowName Current { get { return UIManager.Instance.currentWin.winName; } }
	public static bool Shown(string name) { return GameObject.Find(name) != null; }
}
