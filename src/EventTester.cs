/*
 * Writes one Debug.Log line for each NGUI input event sent to its object (hover, press, click,
 * drag, drop, select, tooltip and scroll), with the object's name and the event's value.
 */
using UnityEngine;

public class EventTester : MonoBehaviour {
	void OnHover (bool state) { Debug.Log(name + " Hover: " + state); }
	void OnPress (bool state) { Debug.Log(name + " Pressed: " + state); }
	void OnClick () { Debug.Log(name + " Clicked"); }
	void OnDrag (Vector2 delta) { Debug.Log(name + " Drag: " + delta); }
	void OnDrop (GameObject droppedObject) { Debug.Log(droppedObject.name + " dropped on " + name); }
	void OnSelect (bool state) { Debug.Log(name + " Selected: " + state); }
	void OnTooltip (bool state) { Debug.Log("Show " + name + "'s Tooltip: " + state); }
	void OnScroll (float delta) { Debug.Log("Scroll of " + delta + " on " + name); }
}
