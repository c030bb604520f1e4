// Stand-in for Unity's small enums and constants: KeyCode, Space, HideFlags, SleepTimeout, SendMessageOptions.
namespace UnityEngine {
	public enum KeyCode { None = 0, Escape = 27 }

	public enum Space { World = 0, Self = 1 }

	public enum HideFlags { None = 0, DontSave = 4, HideAndDontSave = 13 }

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
