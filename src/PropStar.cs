/*
 * A pickup that, when a collider whose rigidbody has a PropsController enters, gives it one prop
 * from GameData, hides itself and schedules Show after three seconds.
 */
using UnityEngine;

public class PropStar : MonoBehaviour {
	
	void OnTriggerEnter(Collider c){
		if (c.attachedRigidbody){
			PropsController pc = c.attachedRigidbody.GetComponent<PropsController>();
			if(pc != null) {
				PropType randomPropType = Singleton<GameData>.Instance.GetProp();
				pc.OnGetProp(randomPropType, 1);
				gameObject.SetActiveRecursively(false);
				Invoke("Show",3);
			}

		}
	}
	
	void Show(){
		gameObject.SetActiveRecursively(true);
	}
}
