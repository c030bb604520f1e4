using UnityEngine;

public class QualityEnable : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// On any quality above Low, the object is kept active.
		if(QualityManager.CurrentQuality != Quality.Low)
			gameObject.active = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
