/*
 * Tutorial button that reshows its parent DialogWin, then destroys its own object.
 */
using UnityEngine;

public class TutorialTouchSteer : MonoBehaviour {
	public void Back()
	{
		MyDebug.Log("Back()!!");
		DialogWin d = transform.GetComponentInParent<DialogWin>();
		d.Show();
		Destroy(gameObject);
	}
}
