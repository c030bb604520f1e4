// Stand-in for the UnityCar plug-in's Drivetrain: holds the gear and the top speed (km/h); no engine or gearbox.
using UnityEngine;

public class Drivetrain : MonoBehaviour {
	public int gear = 1;
	public float maxSpeed = 70;
}
