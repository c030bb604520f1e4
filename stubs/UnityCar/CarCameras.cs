// Stand-in for the UnityCar plug-in's CarCameras: a chase camera behind its target, by default the player's car.
using UnityEngine;

public class CarCameras : MonoBehaviour {
	public Transform target;

	void LateUpdate() {
		if (target == null) {
			foreach (CarController car in FindObjectsOfType(typeof(CarController))) {
				if (car.isUserControl) {
					target = car.transform;
				}
			}
		}
		SetLookAt();
	}

	public void SetLookAt() {
		if (target == null) {
			return;
		}
		transform.position = target.position - target.forward * 6 + Vector3.up * 2.5f;
		transform.LookAt(target);
	}
}
