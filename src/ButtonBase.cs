using UnityEngine;

/// <summary>
/// A clickable button: every method added with addClickMethod is called on its OnClick.
/// </summary>
public class ButtonBase : MonoBehaviour {
	Delegate_ButtonClick onClick;

	public void addClickMethod(Delegate_ButtonClick method) {
		onClick += method;
	}

	void OnClick() {
		if (onClick != null) {
			onClick();
		}
	}
}
