/*
 * Button handler that passes its goodID to AndroidController.buyGood.
 */
using UnityEngine;



public class ShopItem : MonoBehaviour
{
	public int goodID;
	
	public void Buy()
	{
		AndroidController.buyGood(goodID);

	}
}
