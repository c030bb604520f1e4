// Stand-in for NGUI's NGUITools, ActiveAnimation and RealTime: child creation, layers, parent search, activity, clip play and unscaled time.
using UnityEngine;
using AnimationOrTween;

public static class NGUITools {
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			SetLayer(go, parent.layer);
		}
		return go;
	}

	public static T FindInParents<T>(GameObject go) where T : Component {
		return go == null ? null : FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform t) where T : Component {
		for (; t != null; t = t.parent) {
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static bool GetActive(Behaviour mb) {
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	public static void SetLayer(GameObject go, int layer) {
		go.layer = layer;
		foreach (Transform child in go.transform)
			SetLayer(child.gameObject, layer);
	}
}

public static class ActiveAnimation {
	// Plays the clip forward (the only direction the game uses); the Animation keeps the state.
	public static void Play(Animation anim, string clipName, Direction playDirection) {
		anim.Play(clipName);
	}
}

public static class RealTime {
	static int mFrame = -1;
	static float mTime;
	static float mDelta;

	public static float time { get { return Time.realtimeSinceStartup; } }

	// Real seconds per frame since the frame it was last read; 0 on the first read.
	public static float deltaTime {
		get {
			int f = Time.frameCount;
			if (f != mFrame) {
				float now = Time.realtimeSinceStartup;
				mDelta = (mFrame >= 0 && f > mFrame) ? Mathf.Max(0f, (now - mTime) / (f - mFrame)) : 0f;
				mFrame = f;
				mTime = now;
			}
			return mDelta;
		}
	}
}
