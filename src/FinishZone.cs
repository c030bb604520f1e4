/*
 * Only a collider named "colliders" counts; its parent CarTools is told it reached the finish, or
 * an error is logged.
 */
using UnityEngine;


public class FinishZone : MonoBehaviour {

    private void OnTriggerEnter(Collider c)
    {
		if(c.name != "colliders")return;

		CarTools carTools = c.GetComponentInParent<CarTools>();
		if(carTools){
			carTools.OnEnterFinishZone();
		}else
		{
			Debug.LogError(c.name + " don't Find CarTools!");
		}			
	}
}
