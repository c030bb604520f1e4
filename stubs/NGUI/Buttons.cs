// Stand-in for NGUI's UIButton, UIButtonMessage and UIEventListener: enabled state and the OnClick/OnPress messages the host sends.
using UnityEngine;

public class UIButton : MonoBehaviour {
	public Color disabledColor = Color.grey;
	bool mOn = true;

	// A disabled button also turns off its Collider, so it takes no click.
	public bool isEnabled {
		get { return enabled && mOn; }
		set {
			mOn = value;
			Collider c = collider;
			if (c != null) c.enabled = value;
		}
	}
}

public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName = "";

	void OnClick() {
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject go = target != null ? target : gameObject;
		// The game's handlers take no argument.
		go.SendMessage(functionName);
	}
}

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() {
		if (onClick != null) onClick(gameObject);
	}

	void OnPress(bool isPressed) {
		if (onPress != null) onPress(gameObject, isPressed);
	}

	public static UIEventListener Get(GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
