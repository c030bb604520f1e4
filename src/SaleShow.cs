/*
 * Instantiates the princess UI model under this object at a fixed local position, turned 180
 * degrees about y and scaled by 110.
 */
using UnityEngine;

public class SaleShow : MonoBehaviour {
	
	void Awake () {
		UnityEngine.Object princess = Resources.Load("Characters/princess_UI");
		GameObject princessModel = (Instantiate(princess) as GameObject);
		princessModel.transform.parent = this.transform;
		princessModel.transform.localPosition = new Vector3(-91.2f, -67.2f, -510.67f);
		princessModel.transform.localEulerAngles = new Vector3(0, -180, 0);
		princessModel.transform.localScale = new Vector3(110, 110, 110);
	}
}
