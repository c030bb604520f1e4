/*
 * Teleports a car entering the trigger by passing the destination position and angles to the
 * CarTools on its rigidbody's object.
 */
using UnityEngine;
public class Portal : MonoBehaviour {
	
	public Vector3 destPos;
	public Vector3 destEulerAngle;
	
	void OnTriggerEnter (Collider c) {
		Transform  t = c.attachedRigidbody.transform;
		t.GetComponent<CarTools>().OnPortal(ref destPos, ref destEulerAngle);
	}
}
