/*
 * Logs each press, with its state, and each click this object receives, prefixed with the object's
 * name.
 */
using UnityEngine;

public class BrakeEvent : MonoBehaviour {
	
	void OnPress (bool state) {
		MyDebug.Log( this.name + " Pressed: " + state);
	}
	
	void OnClick () {
		MyDebug.Log( this.name + " Clicked");
	}
}
