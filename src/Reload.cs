using UnityEngine;

public class Reload : MonoBehaviour {

	public ButtonBase b;

	// Use this for initialization
	void Start () {
		// Registers c as the click handler of the assigned button.
		b.addClickMethod(new Delegate_ButtonClick(c));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void c()
	{
	}
}
