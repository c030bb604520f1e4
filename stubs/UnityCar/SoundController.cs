// Stand-in for the UnityCar plug-in's SoundController: keeps the sfx switch and the last hit; plays nothing.
using UnityEngine;

public class SoundController : MonoBehaviour {
	bool sfxOn = true;
	float lastHit;

	public void CollisionWithObject(float strength) {
		lastHit = strength;
	}

	public void SetSfx(bool on) {
		sfxOn = on;
	}
}
