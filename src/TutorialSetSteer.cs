/*
 * Tutorial buttons that save Touch or Acceleration control, remove their own object and resume the
 * parent DialogWin. They report tutorial step 1008 or 1007 only while the tutorial is unfinished.
 */
using UnityEngine;

public class TutorialSetSteer : MonoBehaviour {
	public void SetTouch()
	{
		PlayerData.SetControlType(ControlType.Touch);
		Back();
		if (!PlayerTutorialData.HasFinishedTutorial()) {
			FlurryManager.TutorialPass(1008);
		}
	}
	
	public void SetAcceleration()
	{
		PlayerData.SetControlType(ControlType.Acceleration);
		Back();
		if (!PlayerTutorialData.HasFinishedTutorial()) {
			FlurryManager.TutorialPass(1007);
		}
	}
	
	private void Back()
	{
		// Unity defers Destroy to the end of the frame, so the parent lookup on the next line
		// still finds the DialogWin.
		Destroy(gameObject);
		DialogWin d = transform.GetComponentInParent<DialogWin>();
		d.Continue();
	}
}
