/*
 * Caches the car's drivetrain, its axles, the four wheels by position and its controller at Start,
 * and rounds values to a set number of decimals.
 */
using UnityEngine;

public class ShowData : MonoBehaviour {

	Drivetrain drivetrain;
	private Axles axles;
	Wheel fl, fr, rl, rr;
	
	CarController cc;
	int flLat, frLat, rlLat, rrLat;
	int flLong, frLong, rlLong, rrLong;

	// Use this for initialization
	void Start () {
		drivetrain = GetComponent<Drivetrain>();
		
		axles = GetComponent<Axles>();
		foreach (Wheel wheel in axles.allWheels) {
			if(wheel.wheelPos == WheelPos.FRONT_LEFT) {
				fl = wheel;
			}
			if (wheel.wheelPos == WheelPos.FRONT_RIGHT) {
				fr = wheel;
			}
			if(wheel.wheelPos == WheelPos.REAR_LEFT) {
				rl = wheel;
			}
			if(wheel.wheelPos == WheelPos.REAR_RIGHT) {
				rr = wheel;
			}
		}
		
		cc = GetComponent<CarDynamics>().carController;
	}
	
	public float RoundTo(float value, int precision)
	{
		int multi = 1;
		for(int i=1;i<=precision;i++)
		{
			multi *= 10;
		}
		// Scales by 10^precision, rounds, then scales back, so 3.14159 at precision 2 becomes 314
		// and then 3.14.
		return Mathf.Round(value*multi)/multi;
	}
}
