/*
 * Deactivates its object and all children lifeTime seconds after each time it becomes enabled.
 */
using UnityEngine;

public class DisableLater : MonoBehaviour {
	
	void OnEnable(){
		Invoke("DisableObject", lifeTime);
	}
	
	private void DisableObject(){
		gameObject.SetActiveRecursively(false);
	}
	
	public float lifeTime = 1f;
}
