// The engine stand-in's runtime (Unity's player loop, run headless by a host): the scene's objects,
// their messages found by name, Invoke, coroutines, Destroy at the end of the frame and scene loads.
// The host (examples/Player, the tests) calls Reset, sets BuildScene, then runs frames with Step/Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public static class Engine {
		public static float FixedStep = 0.02f;
		public static string Root = AppContext.BaseDirectory;
		public static Action<int, string> BuildScene;
		public static bool QuitRequested;
		internal static string[] Scenes = new string[0];
		internal static Dictionary<string, int> Layers = new Dictionary<string, int>();
		internal static HashSet<long> IgnoredLayers = new HashSet<long>();

		static List<GameObject> scene = new List<GameObject>();
		static List<Object> toDestroy = new List<Object>();
		static List<Component> deferred = new List<Component>();
		static int deferDepth;
		class Invocation { public MonoBehaviour target; public string method; public float at, rate; }
		static List<Invocation> invokes = new List<Invocation>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static int pendingLevel = -1;
		static AsyncOperation pendingOp;
		static Dictionary<string, Type> types;
		static Dictionary<Type, Dictionary<string, MethodInfo[]>> methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		/// <summary>Starts the engine afresh: no objects, time 0, PlayerPrefs from prefsFile (none: in memory only).</summary>
		public static void Reset(string prefsFile = null) {
			foreach (GameObject go in scene) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			scene.Clear(); toDestroy.Clear(); deferred.Clear(); invokes.Clear(); coroutines.Clear();
			deferDepth = 0; pendingLevel = -1; pendingOp = null; QuitRequested = false;
			Time.Reset();
			Input.Reset();
			Prefab.Reset();
			PlayerPrefs.Open(prefsFile);
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			LoadSettings();
		}

		static void LoadSettings() {
			Layers.Clear(); IgnoredLayers.Clear();
			string file = Path.Combine(Root, "ProjectSettings.json");
			if (!File.Exists(file)) return;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file))) {
				JsonElement s = doc.RootElement;
				foreach (JsonProperty p in s.GetProperty("layers").EnumerateObject()) Layers[p.Name] = p.Value.GetInt32();
				foreach (JsonElement pair in s.GetProperty("ignoreCollisions").EnumerateArray()) {
					int a = Layers[pair[0].GetString()], b = Layers[pair[1].GetString()];
					IgnoredLayers.Add(a * 32 + b); IgnoredLayers.Add(b * 32 + a);
				}
				Scenes = s.GetProperty("scenes").EnumerateArray().Select(e => e.GetString()).ToArray();
			}
		}

		/// <summary>Runs one frame: Start, FixedUpdate and physics, Update, Invoke, coroutines, LateUpdate,
		/// end of frame, then pending destroys and scene loads.</summary>
		public static void Step() {
			// FixedUpdate and one physics step run at most once per frame here, after time moves
			// on by FixedStep; Unity runs FixedUpdate zero or more times per frame, as many as its
			// own fixed clock needs.
			Time.Advance(FixedStep);
			RunStarts();
			if (Time.deltaTime > 0) {
				Dispatch("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			RunStarts();
			Dispatch("Update");
			RunInvokes();
			RunCoroutines(false);
			Dispatch("LateUpdate");
			RunCoroutines(true);
			Input.EndFrame();
			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			if (pendingLevel >= 0) LoadPendingLevel();
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / FixedStep); i > 0 && !QuitRequested; i--) Step();
		}

		internal static void AddToScene(GameObject go) { scene.Add(go); }
		internal static List<GameObject> SceneObjects() { return scene; }

		static void RunStarts() {
			for (bool again = true; again; ) {
				again = false;
				foreach (Component c in AllOn())
					if (!c.started) {
						c.started = again = true;
						IEnumerator routine = Call(c, "Start") as IEnumerator;
						if (routine != null) StartCoroutine((MonoBehaviour)c, routine, "Start");
					}
			}
		}
		static List<Component> AllOn() {
			List<Component> on = new List<Component>();
			foreach (GameObject go in scene.ToArray())
				foreach (Component c in go.components) if (c.isOn && !c.destroyed) on.Add(c);
			return on;
		}
		static void Dispatch(string message) {
			foreach (Component c in AllOn())
				if (c.started && c.isOn && !c.destroyed && Find(c.GetType(), message) != null) Call(c, message);
		}

		// Lifecycle: Awake when the object is first active in the scene, then OnEnable/OnDisable as it turns on or off.
		internal static void Refresh(Component c) {
			if (deferDepth > 0) { deferred.Add(c); return; }
			GameObject go = c.owner;
			if (go == null || go.isTemplate || go.destroyed || c.destroyed) return;
			if (go.activeInHierarchy && !c.awoken) {
				c.awoken = true;
				Call(c, "Awake");
				if (c.destroyed) return;
			}
			Behaviour b = c as Behaviour;
			bool want = c.awoken && go.activeInHierarchy && (b == null || b.enabled);
			if (want && !c.isOn) { c.isOn = true; Call(c, "OnEnable"); }
			else if (!want && c.isOn) { c.isOn = false; Call(c, "OnDisable"); }
			if (!go.activeInHierarchy && c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null);
		}
		internal static void Defer() { deferDepth++; }
		internal static void EndDefer() {
			if (--deferDepth > 0) return;
			List<Component> list = deferred;
			deferred = new List<Component>();
			foreach (Component c in list) Refresh(c);
		}

		static MethodInfo[] Find(Type type, string name) {
			Dictionary<string, MethodInfo[]> byName;
			if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (!byName.TryGetValue(name, out found)) {
				for (Type t = type; t != null && found == null; t = t.BaseType) {
					MethodInfo[] here = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract).ToArray();
					if (here.Length > 0) found = here;
				}
				byName[name] = found;
			}
			return found;
		}

		/// <summary>Calls a message by name; an exception is logged, not thrown. Returns what the method returned.</summary>
		internal static object Call(Component c, string name, object arg = null, bool hasArg = false) {
			MethodInfo[] found = Find(c.GetType(), name);
			if (found == null) return null;
			MethodInfo m = found.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)
				&& (!hasArg || arg == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(arg))) ?? found[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try {
				return m.Invoke(c, args);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException, c.GetType().Name + "." + name);
			} catch (Exception e) {
				LogException(e, c.GetType().Name + "." + name);
			}
			return null;
		}
		internal static void LogException(Exception e, string where) {
			string[] stack = (e.StackTrace ?? "").Split('\n');
			// Only the first four stack-trace lines are logged; Unity's log carries the whole
			// trace.
			Debug.LogError(e.GetType().Name + " in " + where + ": " + e.Message + "\n" + string.Join("\n", stack.Take(4)));
		}

		/// <summary>SendMessage: every script of an active object with the method gets it. True when one did.</summary>
		internal static bool Send(GameObject go, string name, object arg) {
			if (go.destroyed || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray()) {
				if (!(c is MonoBehaviour) || c.destroyed || Find(c.GetType(), name) == null) continue;
				received = true;
				Call(c, name, arg, arg != null);
			}
			return received;
		}

		internal static void AddInvoke(MonoBehaviour b, string method, float delay, float rate) {
			invokes.Add(new Invocation { target = b, method = method, at = Time.time + delay, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour b, string method) {
			invokes.RemoveAll(i => i.target == (object)b && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour b, string method) {
			return invokes.Any(i => i.target == (object)b && i.method == method);
		}
		static void RunInvokes() {
			foreach (Invocation i in invokes.ToArray()) {
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.at > Time.time || !invokes.Contains(i)) continue;
				if (i.rate < 0) invokes.Remove(i); else i.at += Math.Max(i.rate, FixedStep);
				// Call finds nothing for a method the target lacks, so such an Invoke is skipped
				// with no message; Unity logs an error that the invoked method couldn't be called.
				Call(i.target, i.method);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method) {
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, method = method };
			co.stack.Push(routine);
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner, string method) {
			foreach (Coroutine co in coroutines.Where(x => x.owner == (object)owner && (method == null || x.method == method)).ToArray()) {
				co.done = true;
				coroutines.Remove(co);
			}
		}
		static void Advance(Coroutine co) {
			while (!co.done) {
				IEnumerator top = co.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					LogException(e, co.owner.GetType().Name + " coroutine");
					co.done = true;
					return;
				}
				if (!more) {
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				co.wait = y;
				co.frame = Time.frameCount;
				if (y is WaitForSeconds) co.until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}
		static void RunCoroutines(bool endOfFrame) {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done || co.owner.destroyed) { co.done = true; coroutines.Remove(co); continue; }
				object w = co.wait;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= co.until;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else ready = Time.frameCount > co.frame;
				if (!ready) continue;
				Advance(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		internal static void Destroy(Object o, bool now) {
			if ((object)o == null) return;
			if (now) DestroyNow(o); else if (!toDestroy.Contains(o)) toDestroy.Add(o);
		}
		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			// Destroying a Transform takes down its whole GameObject here; Unity refuses with an
			// error and asks for the GameObject to be destroyed instead.
			if (go == null && o is Transform) go = ((Transform)o).gameObject;
			if (go != null) {
				List<GameObject> tree = go.Subtree().ToList();
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray()) if (c.isOn) { c.isOn = false; Call(c, "OnDisable"); }
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray()) if (c.awoken) Call(c, "OnDestroy");
				foreach (GameObject g in tree) {
					foreach (Component c in g.components) Forget(c);
					g.destroyed = true;
					scene.Remove(g);
				}
				go.transform.SetParentKeepLocal(null);
				return;
			}
			Component comp = o as Component;
			if (comp != null) {
				if (comp.isOn) { comp.isOn = false; Call(comp, "OnDisable"); }
				if (comp.awoken) Call(comp, "OnDestroy");
				Forget(comp);
				comp.owner.components.Remove(comp);
				return;
			}
			o.destroyed = true;
		}
		static void Forget(Component c) {
			c.destroyed = true;
			if (c is MonoBehaviour) { CancelInvoke((MonoBehaviour)c, null); StopCoroutines((MonoBehaviour)c, null); }
		}

		internal static AsyncOperation LoadLevel(int index) {
			if (index < 0 || index >= Scenes.Length) {
				Debug.LogError("Level " + index + " is not in the build's scene list");
				return null;
			}
			pendingLevel = index;
			return pendingOp = new AsyncOperation();
		}
		internal static int SceneIndex(string name) { return Array.IndexOf(Scenes, name); }
		static void LoadPendingLevel() {
			int index = pendingLevel;
			AsyncOperation op = pendingOp;
			pendingLevel = -1;
			foreach (GameObject go in scene.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = Scenes[index];
			Defer();
			try {
				if (BuildScene != null) BuildScene(index, Scenes[index]);
			} catch (Exception e) {
				LogException(e, "building scene " + Scenes[index]);
			}
			EndDefer();
			op.isDone = true;
			op.progress = 1;
		}

		internal static Type FindType(string name) {
			if (types == null) {
				types = new Dictionary<string, Type>();
				foreach (Type t in typeof(Engine).Assembly.GetTypes())
					if (!t.IsNested && (!types.ContainsKey(t.Name) || t.Namespace == null || t.Namespace == "UnityEngine")) types[t.Name] = t;
			}
			Type found;
			if (!types.TryGetValue(name, out found)) throw new ArgumentException("No type named " + name);
			return found;
		}
	}
}
