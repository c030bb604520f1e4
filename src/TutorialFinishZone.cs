/*
 * Active only in level 0, where a collider named "colliders" entering the zone calls Finished on
 * its CarTools parent.
 */
using UnityEngine;

public class TutorialFinishZone : MonoBehaviour {

	public void Awake(){
		if(GlobalData.SelectedLevel !=0){
			this.gameObject.SetActiveRecursively(false);	
		}
	}
	
	void OnTriggerEnter(Collider c){
		if(c.name != "colliders")
			return ;
		
		CarTools ct = c.GetComponentInParent<CarTools>();
		if(ct)
		{
			ct.Finished();
		}
	}
}
