/*
 * Switches its sprite between two names: strs[0] when on and strs[1] when off.
 */
using UnityEngine;

public class IconShow : MonoBehaviour {
	public string[] strs;
	private UISprite Icon;
	private int curentIconIdx;
	void Awake(){
		Icon = GetComponent<UISprite>();
	}
	public void SetIcon(bool isOn){
		int idx = isOn?0:1;
		Icon.spriteName = strs[idx];
	}	
}
