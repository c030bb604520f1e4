/*
 * When anything enters the tree's trigger, it spawns the Coco broken effect half a unit up and
 * calls OnHitObject(0.5) on any CarTools parent. It keeps 70% of the rigidbody's velocity and
 * hides the parent object rather than itself.
 */
using UnityEngine;

public class TreeColliderTrigger : MonoBehaviour {
	
	void OnTriggerEnter (Collider other){
	
		if(BrokenManager.Instance)
		{
			GameObject obj = BrokenManager.Instance.LoadCocoBroken();	
			obj.transform.position = this.transform.position + new Vector3(0, 0.5f, 0);
		}
		
		CarTools ct = other.GetComponentInParent<CarTools>();
		if(ct)
		{
			ct.OnHitObject(0.5f);
		}
		// The entering collider must have an attached rigidbody.
		other.attachedRigidbody.velocity *= 0.7f;
		this.transform.parent.gameObject.SetActiveRecursively(false);
	}
	
	void OnTriggerExit (Collider other){
		//重新打开collider的检测
    	collider.isTrigger = true;   
	}
}
