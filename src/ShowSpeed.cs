/*
 * Shows the speed of the car followed by the CarCameras component on the same object, refreshing
 * the text every half second of real time. The target's CarDynamics is cached and looked up again
 * only when the camera's target changes.
 */
using UnityEngine;

public class ShowSpeed: MonoBehaviour
{	
	float updateInterval = 0.5F;
	
	GUIText gui ;
	float lastInterval ;
	
	CarCameras cc ;
	Transform t ;
	CarDynamics cd ;
	
	// Runs on each enable, since OnDisable destroys the text.
	void OnEnable () {		
		if( !gui )
		{
			GameObject go = new GameObject("Speed_Display");
			go.AddComponent("GUIText");
			go.hideFlags = HideFlags.DontSave;
			go.transform.position = new Vector3(0.5f,0,100);
			gui = go.guiText;			
			gui.pixelOffset = new Vector2( -100, Screen.height - 10 );
			cc = GetComponent<CarCameras>();
			t = cc.target ;
			if( t )
			{
				cd = t.GetComponent<CarDynamics>();
			}
			if( Screen.width > 1024 ) {
				gui.fontSize = 40 ;
			}
			else {
	            gui.fontSize = 24 ;
			}
		}
		gui.material.color = Color.green;
	}
	
	void OnDisable()
	{
		if (gui)
		{
			GameObject.DestroyImmediate(gui.gameObject);
		}
		gui = null;		
	}
	
	void Update()
	{	
		float now = Time.realtimeSinceStartup ;
		if( now > lastInterval + updateInterval)
		{
			if( t != cc.target)
			{
				t = cc.target ;
				cd = null ;
				if( t )
				{
					cd = t.GetComponent<CarDynamics>();
				}
			}
			// If the target has no CarDynamics, the previous text stays on screen.
			if( cd )
			{
				gui.text = "speed: " + cd.carVeloMPS.ToString("f2");
			}
			lastInterval = now ;
		}
	}
}
