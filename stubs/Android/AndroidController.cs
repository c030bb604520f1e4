// Stand-in for the game's Android side (billing, ads, analytics, alarms): wallet in PlayerPrefs, billing unpaid, no ads.
using System;
using UnityEngine;

public static class AndroidController {
	const string CoinKey = "Android.Coin", GemKey = "Android.Gem", DayKey = "Android.LastDay";
	static bool inited, billing;

	// The day the app is first started is the first day.
	public static void init () {
		inited = true;
		if (PlayerPrefs.GetString (DayKey, "") == "")
			PlayerPrefs.SetString (DayKey, DateTime.Now.ToString ("yyyy-MM-dd"));
	}
	public static void StartBilling () { billing = inited; }
	public static void EndBilling () { billing = false; }

	// The Java side's wallet; a fresh install starts with PlayerData's 1000 of each.
	public static int GetCoin () { return PlayerPrefs.GetInt (CoinKey, 1000); }
	public static int GetGem () { return PlayerPrefs.GetInt (GemKey, 1000); }
	public static void SetCoin (int coin) { PlayerPrefs.SetInt (CoinKey, coin); PlayerPrefs.Save (); }
	public static void SetGem (int gem) { PlayerPrefs.SetInt (GemKey, gem); PlayerPrefs.Save (); }

	// No store here: a purchase never succeeds, so BillManager.OnPurchaseSuccess is never called.
	public static void buyGood (int goodID) {
		Debug.Log ("Android: buyGood " + goodID + " not paid (no store; billing " + (billing ? "on" : "off") + ")");
	}

	public static void FlurryLog (string eventName) { Debug.Log ("Flurry: " + eventName); }
	public static void FlurryLog (string eventName, string param, string value) {
		Debug.Log ("Flurry: " + eventName + " " + param + "=" + value);
	}

	public static void showFeatureView (FeatureViewPosType pos) { }
	public static void hideFeatureView () { }
	public static void showFullScreenSmall () { }
	public static bool isFullScreenSmallShowing () { return false; }
	public static void showExitSmall () { }
	public static void hideExitSmall () { }
	public static void showMoreGames () { Debug.Log ("Android: more games"); }
	public static void Rating () { Debug.Log ("Android: rating"); }

	public static void SetAlarm (int energyMin, int luckyMin, int saleMin) {
		Debug.Log ("Android: alarms in minutes: energy " + energyMin + ", lucky " + luckyMin + ", sale " + saleMin);
	}

	// The device is online.
	public static bool IsConnectServer () { return true; }

	// True on the first ask of each calendar day.
	public static bool IsANewDay () {
		string today = DateTime.Now.ToString ("yyyy-MM-dd");
		if (PlayerPrefs.GetString (DayKey, "") == today)
			return false;
		PlayerPrefs.SetString (DayKey, today);
		return true;
	}

	public static void HideLoading () { Debug.Log ("Android: hide loading"); }
}
