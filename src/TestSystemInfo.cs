/*
 * Shows the device's processor, memory, graphics and rendering-support details once at start
 * through MyDebug.Print. Nothing is displayed unless MyDebug.ShowDebugWin is set.
 */
using UnityEngine;

public class TestSystemInfo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		MyDebug.Print (	"PCount   :" + SystemInfo.processorCount
		                + "\nMemory : " + SystemInfo.systemMemorySize
					    + "\ng   Size : " + SystemInfo.graphicsMemorySize
		                + "\nPixelrate : " + SystemInfo.graphicsPixelFillrate 
		                + "\nShaderLv: " + SystemInfo.graphicsShaderLevel
		                + "\n RenderTextures: " + SystemInfo.supportsRenderTextures
		                + " ImageEffects: " + SystemInfo.supportsImageEffects
		              );
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
