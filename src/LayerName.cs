/*
 * Holds six layer names as public static strings, readable without an instance; being non-const,
 * they can be reassigned at runtime.
 */
using UnityEngine;

public class LayerName : MonoBehaviour {
	public static string TerrainLayer = "Terrain";
	public static string StealthLayer = "Stealth";
	public static string UILayer = "2DUI";
	public static string Popup1Layer = "2DUI_Popup1";
	public static string Popup2Layer = "2DUI_Popup2";
	public static string TutorialLayer = "Tutorial";
	
}
