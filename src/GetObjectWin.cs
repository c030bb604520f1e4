/*
 * Displays a reward popup for one to three items. Other code puts the sprite names and counts in
 * the static arrays before Show runs. Show fills the icon and label slots by count, plays a drop
 * sound after a short delay and restarts a child scale tween. OnClick then closes the popup layer
 * the window sits on, or outside the UI scene moves on to the reward window.
 */
using UnityEngine;

public class GetObjectWin : WindowBase {   
	public override void Hide ()
	{
		gameObject.SetActiveRecursively (false);
	}
	public override void Show ()
	{
		// With no names the window is left inactive.
		if(getSpriteName.Length<=0){
			return;
		}
		
		gameObject.SetActiveRecursively (true);
		Invoke("PlaySFX",0.2f);
		// One item goes into the middle slot, two into slots 0 and 1, and three into all slots;
		// any other count leaves the slots unchanged.
		switch(getSpriteName.Length){
		case 1:
			objs[0].SetActiveRecursively(false);
			objs[2].SetActiveRecursively(false);
			itemIcons[1].spriteName = getSpriteName[0];
			itemNum[1].text = "+"+getSpriteNum[0].ToString ();
			break;
		case 2:
			objs[2].SetActiveRecursively(false);
			itemIcons[0].spriteName = getSpriteName[0];
			itemNum[0].text = "+"+getSpriteNum[0].ToString ();
			itemIcons[1].spriteName = getSpriteName[1];
			itemNum[1].text = "+"+getSpriteNum[1].ToString ();
			break;
		case 3:
			for(int i=0;i<3;i++){
				itemIcons[i].spriteName = getSpriteName[i];
				itemNum[i].text = "+"+getSpriteNum[i].ToString ();
			}
			break;
		}
		TweenScale ts = GetComponentInChildren<TweenScale> ();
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
		}else if(gameObject.layer==LayerMask.NameToLayer(LayerName.Popup1Layer)){
			UIManager.Instance.ClosePopup1();
		}else if(!SceneManager.isUIScene){
			UIManager.Instance.JumpToNextWin(WindowName.RewardWin);
		}
	}
	public static string[] getSpriteName;
	public static int[] getSpriteNum;
	public GameObject[] objs;
	public UISprite[] itemIcons;
	public UILabel[] itemNum;
}
