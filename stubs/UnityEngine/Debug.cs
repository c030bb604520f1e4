// Stand-in for Unity's Debug and Gizmos: logs go to the console, one line each; nothing is drawn.
using System;

namespace UnityEngine {
	public static class Debug {
		/// <summary>
		/// Context is ignored here; Unity's Editor highlights that object when the message is
		/// selected.
		/// </summary>
		public static void Log(object message, Object context = null) { Write("", message); }
		public static void LogWarning(object message, Object context = null) { Write("Warning: ", message); }
		public static void LogError(object message, Object context = null) { Write("Error: ", message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default) { }

		static void Write(string prefix, object message) {
			Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}
	}

	public static class Gizmos {
		public static Color color { get; set; }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
