/*
 * Wraps Unity logging with static switches. Assert only logs an error and never stops execution.
 * Log prints only when ShowDebugLog is set. Print shows text on screen through one lazily created
 * GUIText when ShowDebugWin is set. Destory removes that object and clears the reference, so the
 * next Print rebuilds it.
 */
using UnityEngine;

public class MyDebug {
	
	static public void Assert( bool b, string errorMsg )
	{
		if (!b)
		{
			Debug.LogError("[ERROR] "+errorMsg);
		}
	}
	
	static public void Assert( bool b )
	{
		if (!b)
		{
			Debug.LogError("[ERROR]");
		}
	}
	
	static public void Log( string str )
	{
		if (ShowDebugLog)
		{
			Debug.Log( str );
		}
	}
	
	static public GUIText gui;
	
    static public bool UseEditorPathSetting = false;  // Use in Editor mode, once one exit with key L, change to true
	static public bool ShowDebugWin = false;
    static public bool HaveAllProp = false;
	static public bool ShowDebugLog = false;
	static public bool AllLevelOpen = false;
    static public bool UseCharacterBoy = false;
	static public bool Test = false; // Specific test
	static public void Print( string str )
	{
		if (!ShowDebugWin) return;
		if (!gui)
		{
			GameObject go = new GameObject( "Log" );
			go.AddComponent("GUIText");			
			go.hideFlags = HideFlags.DontSave;
            go.AddComponent<DestoryOnDisable>();
			// GUIText positions are in viewport units, so this places the text near the left edge
			// at half height.
			go.transform.position = new Vector3( 0.05f, 0.5f, 100 );
			gui = go.guiText;
			gui.material.color = Color.green;
			if( Screen.width > 1024 ) {
				gui.fontSize = 30 ;
			}
			else {
	            gui.fontSize = 24 ;
			}
		}
		
		gui.text = str;
	}
	
	static public void Destory()
	{
		if (gui)
		{
			GameObject.DestroyImmediate(gui.gameObject);
		}
		gui = null;
	}
}
