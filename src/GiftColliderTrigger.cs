/*
 * When anything enters the gift's trigger, it spawns a broken-gift effect one unit above the gift
 * if a BrokenManager exists. It also calls OnHitObject(0.3) on any CarTools parent, keeps 90% of
 * the rigidbody's speed and hides the gift.
 */
using UnityEngine;

public class GiftColliderTrigger : MonoBehaviour {
	
	void OnTriggerEnter (Collider other){
		if(BrokenManager.Instance)
		{
			GameObject obj = BrokenManager.Instance.LoadGiftBroken();	
			obj.transform.position = this.transform.position + new Vector3(0, 1, 0);
		}
		
		CarTools ct = other.GetComponentInParent<CarTools>();
		if(ct)
		{
			ct.OnHitObject(0.3f);
		}
		// The entering collider must have an attached rigidbody.
		other.attachedRigidbody.velocity *= 0.9f;
		this.transform.gameObject.SetActiveRecursively(false);
	}
	
	void OnTriggerExit (Collider other){
		//重新打开collider的检测
    	collider.isTrigger = true;   
	}
}
