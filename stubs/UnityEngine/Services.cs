// Stand-ins for Unity's static services: Time (a fixed step per frame), Application (scene loads by the
// engine stand-in), Input, Screen and SystemInfo (what the host sets, or this machine), and PlayerPrefs
// (kept in memory, written to the host's file by Save and on quit).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class Time {
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get { return Engine.FixedStep; } }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1;
		internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
		internal static void Advance(float step) {
			frameCount++;
			// This advances by the same step as game time rather than by the wall clock, unlike
			// Unity's real-time counter. Only timeScale makes it differ from time.
			realtimeSinceStartup += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static bool isPlaying { get { return true; } }
		public static string streamingAssetsPath { get { return Path.Combine(Engine.Root, "StreamingAssets"); } }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void LoadLevel(string name) { Engine.LoadLevel(Engine.SceneIndex(name)); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.LoadLevel(index); }
		public static void Quit() {
			foreach (GameObject go in Engine.SceneObjects().ToArray()) Engine.Send(go, "OnApplicationQuit", null);
			PlayerPrefs.Save();
			Engine.QuitRequested = true;
		}
	}

	public static class Input {
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static Vector3 acceleration { get; set; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>For the host: the key goes down in the next frame.</summary>
		public static void PressKey(KeyCode key) { down.Add(key); }
		internal static void EndFrame() { down.Clear(); }
		internal static void Reset() { down.Clear(); acceleration = Vector3.zero; }
	}

	public static class Screen {
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
		public static float dpi { get; set; } = 160;
		public static int sleepTimeout { get; set; }
	}

	public static class SystemInfo {
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		// A headless host has no graphics device.
		public static int graphicsMemorySize { get { return 0; } }
		public static int graphicsShaderLevel { get { return 0; } }
		public static int graphicsPixelFillrate { get { return -1; } }
		public static bool supportsImageEffects { get { return false; } }
		public static bool supportsRenderTextures { get { return false; } }
	}

	public static class PlayerPrefs {
		static string file;
		static Dictionary<string, object> values = new Dictionary<string, object>();

		internal static void Open(string path) {
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
					values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
						: p.Value.TryGetInt32(out int i) ? (object)i : (object)p.Value.GetSingle();
		}
		public static void Save() {
			if (file == null) return;
			File.WriteAllText(file, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
		}
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		static T Get<T>(string key, T def) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : def; }
		public static int GetInt(string key, int def = 0) { return Get(key, def); }
		public static float GetFloat(string key, float def = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : Get(key, def); }
		public static string GetString(string key, string def = "") { return Get(key, def); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}
}
