/*
 * Wires bbs[0]-bbs[4] to B1-B5 at Start, so bbs needs five entries; each handler loads one scene.
 */
using UnityEngine;

public class DemoSceneLoad : MonoBehaviour {
	
	public ButtonBase[] bbs;

	// Use this for initialization
	void Start () {
		bbs[0].addClickMethod(new Delegate_ButtonClick(B1));
		bbs[1].addClickMethod(new Delegate_ButtonClick(B2));
		bbs[2].addClickMethod(new Delegate_ButtonClick(B3));
		bbs[3].addClickMethod(new Delegate_ButtonClick(B4));
		bbs[4].addClickMethod(new Delegate_ButtonClick(B5));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void LoadScene(int i)
	{
		// The build index is offset by one, so button 0 loads scene 1; this object and its
		// children are then deactivated.
		Application.LoadLevel(i+1);
		gameObject.SetActiveRecursively(false);
	}
	public void B1()
	{
		LoadScene(0);
	}
	public void B2()
	{
		LoadScene(1);
	}
	public void B3()
	{
		LoadScene(2);
	}
	public void B4()
	{
		LoadScene(3);
	}
	public void B5()
	{
		LoadScene(4);
	}
}
