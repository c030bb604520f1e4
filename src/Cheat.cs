/*
 * Each physics step clamps the X and Z angular velocity to plus or minus the configured limits
 * while keeping its sign, for example turning -0.9 into -0.4. Y spin is left alone.
 */
using UnityEngine;

public class Cheat : MonoBehaviour {

	public float maxAnglarVelocityX = 0.4f;
	public float maxAnglarVelocityZ = 0.4f;

	void Start () {
	
	}
	
	void FixedUpdate () {
		Vector3 angularVelocity = rigidbody.angularVelocity;
		if(Mathf.Abs(angularVelocity.x) > maxAnglarVelocityX) {
			angularVelocity.x = Mathf.Sign(angularVelocity.x) * maxAnglarVelocityX;
		}

		if(Mathf.Abs(angularVelocity.z) > maxAnglarVelocityZ) {
			angularVelocity.z = Mathf.Sign(angularVelocity.z) * maxAnglarVelocityZ;
		}

		rigidbody.angularVelocity = angularVelocity;
	}
}
