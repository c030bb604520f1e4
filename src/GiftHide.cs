/*
 * Deactivates its object on the first frame after the sale has been bought.
 */
using UnityEngine;

public class GiftHide : MonoBehaviour {
	void Update(){
		if (PlayerData.HasBuySale) {
			gameObject.SetActiveRecursively(false);
		}
	}
}
