/*
 * Serializable route point: a position transform, a point type and a speed cap.
 */
using UnityEngine;

[System.Serializable]
public class WayPoint {
	public Transform pos;
	public PointType pointType;
	public float maxSpeed = -1;
}
