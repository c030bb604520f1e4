// Stand-in for the UnityCar plug-in's Wheel (with the game's banana and sand-path flags): state only.
using UnityEngine;

public class Wheel : MonoBehaviour {
	public WheelPos wheelPos;
	public bool banana;
	public bool IsShowPath;
}
