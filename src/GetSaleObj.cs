/*
 * Pops up a purchase-result window with a scale tween and a delayed drop sound, and closes its own
 * popup layer on click.
 */
using UnityEngine;

public class GetSaleObj : WindowBase {
	
	public override void Hide ()
	{
		gameObject.SetActiveRecursively (false);
	}
	public override void Show ()
	{		
		gameObject.SetActiveRecursively (true);
		Invoke("PlaySFX",0.2f);
		TweenScale ts = GetComponent<TweenScale> ();
		if (ts) {
			ts.ResetToBeginning();
			ts.PlayForward();
		}
	}
	private void PlaySFX(){
		AudioManager.Instance.GetDrop();
	}
	public override void OnEscape ()
	{		
	}
	
	public void OnClick ()
	{
		if (gameObject.layer==LayerMask.NameToLayer(LayerName.Popup2Layer)) {
			UIManager.Instance.ClosePopup2();
		}else {
			UIManager.Instance.ClosePopup1();
		}
	}
}
