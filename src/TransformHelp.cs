/*
 * Sets only the local x by copying the Vector3 struct, changing it and assigning it back.
 */
using UnityEngine;

public static class TransformHelp {
	public static void SetLocalPositionX(Transform t, float x) {
		Vector3 p = t.localPosition;
		p.x = x;
		t.localPosition = p;
	}
}
