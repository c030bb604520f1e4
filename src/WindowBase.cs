/*
 * Base for UI windows: each window carries a name and must implement Show, Hide and escape
 * handling.
 */
using UnityEngine;

public abstract class WindowBase : MonoBehaviour {
	public WindowName winName;
	public abstract void Show();
	public abstract void Hide();
	
	public abstract void OnEscape();
}
