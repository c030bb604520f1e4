// Stand-in for the UnityCar plug-in's Skidmarks: type only; draws no marks.
using UnityEngine;

public class Skidmarks : MonoBehaviour {
}
