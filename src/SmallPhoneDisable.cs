/*
 * Destroys this object on screens 320 pixels wide or narrower, and activates it and its children
 * otherwise.
 */
using UnityEngine;

public class SmallPhoneDisable : MonoBehaviour {
	
	void Awake () {
			
		if(Screen.width <= 320)
		{
			Remove();
		}
		else
		{
			this.gameObject.SetActiveRecursively(true);
		}
	}
	
	void Remove()
	{
		this.gameObject.SetActiveRecursively(false);
		Destroy(this.gameObject);
	}
}
