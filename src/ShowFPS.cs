/*
 * Shows the frame rate on screen through a GUIText that exists only while enabled. Update counts
 * frames. Once more than a second of real time has passed, it divides the count by the elapsed
 * time, colors the text by the result and starts a new interval.
 */
using UnityEngine;

public class ShowFPS: MonoBehaviour
{
	GUIText gui ;
	float updateInterval = 1 ;
	float lastInterval ;
	int frames = 0;
	
	// Runs on each enable, since OnDisable destroys the text.
	void OnEnable () {
		if( !gui )
		{
			GameObject go = new GameObject("FPS_Display");
			go.AddComponent("GUIText");
			go.hideFlags = HideFlags.DontSave;
			go.transform.position = new Vector3(0.5f,0,100);
			gui = go.guiText;
			gui.pixelOffset = new Vector2(-Screen.width / 2, Screen.height - 10);
			if( Screen.width > 1024 ) {
				gui.fontSize = 40 ;
			}
			else {
	            gui.fontSize = 24 ;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		frames ++ ;
		
		float now = Time.realtimeSinceStartup ;
		if( now > lastInterval + updateInterval)
		{
			float fps = frames/(now-lastInterval) ;
			
			gui.text = fps.ToString( "f2" );
			
			// For example, 45 frames over 1.5 seconds gives 30.00, which is green. Below 20 is red
			// and below 30 is yellow.
			if( fps < 20 )
				gui.material.color = Color.red ;
			else if( fps < 30 )
				gui.material.color = Color.yellow ;
			else
				gui.material.color = Color.green ;
			
			frames = 0 ;
			lastInterval = now ;
		}
	}
	
	void OnDisable()
	{
		if (gui)
		{
			GameObject.DestroyImmediate(gui.gameObject);
		}
		gui = null;		
	}
}
