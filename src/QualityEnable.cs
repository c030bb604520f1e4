using UnityEngine;

public class QualityEnable : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// On any quality above Low, the object is kept active; on Low it is turned off.
		gameObject.active = QualityManager.CurrentQuality != Quality.Low;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
