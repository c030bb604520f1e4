// Stand-ins for what a Unity coroutine may yield: WaitForSeconds (game time), WaitForEndOfFrame,
// a Coroutine, an AsyncOperation (a scene load) and WWW (reads a local file at once).
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class YieldInstruction {}
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction {}
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string method;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}
	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
	public sealed class WWW {
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public WWW(string url) {
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (File.Exists(path)) bytes = File.ReadAllBytes(path); else error = "Couldn't open file " + path;
		}
	}
}
