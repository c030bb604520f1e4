using UnityEngine;

public class Reload : MonoBehaviour {

	public ButtonBase button;

	// Use this for initialization
	void Start () {
		// Registers OnButtonClick as the click handler of the assigned button.
		button.addClickMethod(new Delegate_ButtonClick(OnButtonClick));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnButtonClick()
	{
	}
}
