using UnityEngine;

/// <summary>
/// Paces an action: isReady is true at most timesPerSecond times a second of game time.
/// </summary>
public class Regulator {
	float interval;
	float nextTime;

	public Regulator(float timesPerSecond) {
		interval = 1f / timesPerSecond;
	}

	public bool isReady() {
		if (Time.time < nextTime) {
			return false;
		}
		nextTime = Time.time + interval;
		return true;
	}
}
