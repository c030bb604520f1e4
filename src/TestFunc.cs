using UnityEngine;

public class TestFunc : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Logs Time.time so the timing of Awake and Start can be compared.
		print("[Awake] " + Time.time);
	}

	void Start () {
		print("[Start] " + Time.time);
	}
}
