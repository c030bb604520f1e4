/*
 * Keeps one persistent object that starts Android billing, loads coin and gem balances into
 * PlayerData, and reloads them after each successful purchase.
 */
using UnityEngine;

public class BillManager: MonoBehaviour {
	private static BillManager instance = null;
	void Awake(){
		// The first instance survives scene loads; any later copy is destroyed, so billing starts
		// once.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
			AndroidController.init ();
			AndroidController.StartBilling ();
			PlayerData.InitCoin (AndroidController.GetCoin ());
			PlayerData.InitGem (AndroidController.GetGem ());
		} else {
			MyDebug.Log ("there is a bill manager!");
			Destroy (gameObject);
		}
	}

	void OnApplicationQuit(){
		instance = null;
		MyDebug.Log ("unity call end billing");
		AndroidController.EndBilling ();
	}

	public void OnPurchaseSuccess (string msg) {
		MyDebug.Log ("back to unity: purchase success!  " + msg);
		// Balances are re-read from the Android side; msg is only logged.
		PlayerData.InitCoin (AndroidController.GetCoin ());
		PlayerData.InitGem (AndroidController.GetGem ());
	}

}
