// Stand-in for the UnityCar plug-in's Axles: the list of the car's wheels.
using UnityEngine;

public class Axles : MonoBehaviour {
	public Wheel[] allWheels = new Wheel[0];
}
