/*
 * Picks a device quality tier once, on first read, from system and graphics memory, and lets
 * screen width override it.
 */
using UnityEngine;

public class QualityManager {
	static Quality currentQuality = Quality.Low;
	public static bool hasInit = false;
	public static Quality CurrentQuality {
		get {
			if(!hasInit) DetectQuality();
			return currentQuality;
		}
	}

	/// <summary>
	/// Both tiers use SystemInfo sizes in megabytes. When graphics memory ranks below system
	/// memory, 100 is subtracted from the system tier's underlying value instead of taking the
	/// lower tier.
	/// </summary>
	static void DetectQuality()
	{
		hasInit = true;
		Quality mQ = GetMemoryQuality();
		Quality gmQ = GetGMemoryQuality();
		if(gmQ < mQ){
			currentQuality = mQ - 100;
		}else{
			currentQuality = mQ;
		}

		MyDebug.Print(currentQuality+"");

		MyDebug.Log("Quality :"+currentQuality);
		MyDebug.Log("Mem: "+SystemInfo.systemMemorySize);
		MyDebug.Log("Graphic Mem :"+SystemInfo.graphicsMemorySize);
	}

	public static Quality GetMemoryQuality()
	{
		int mem = SystemInfo.systemMemorySize;
		if(mem < 500){
			return Quality.Low;
		}else if(mem < 900){
			return Quality.Medium;
		}else{
			return Quality.High;
		}
	}

	public static Quality GetGMemoryQuality()
	{
		int gmem = SystemInfo.graphicsMemorySize;
		if(gmem < 130){
			return Quality.Low;
		}else if(gmem < 300 ){
			return Quality.Medium;
		}else{
			return Quality.High;
		}
	}

	/// <summary>
	/// Sets the tier without setting hasInit, so if CurrentQuality has not been read yet, its first
	/// read runs DetectQuality and replaces this value.
	/// </summary>
	public static void SetQualityByScreenWidth()
	{
		if(Screen.width < 800){
			currentQuality = Quality.Low;
		}else if(Screen.width < 1000){
			currentQuality = Quality.Medium;
		}else{
			currentQuality = Quality.High;
		}
		MyDebug.Log("[Set Quality] "+currentQuality);
	}
}
