/*
 * A popup that spends a fixed 70 gems to set the player's double flag, reports the purchase as
 * "Double" and closes itself. With fewer gems it changes nothing and opens the lack-of-gem popup
 * on the second popup layer.
 */
using UnityEngine;

public class BuyDouble : WindowBase{

	public override void Hide(){
		this.gameObject.SetActiveRecursively(false);
	}
	
	public override void Show(){
		this.gameObject.SetActiveRecursively(true);
	}
	
	public override void OnEscape(){
		UIManager.Instance.ClosePopup1();
	}
	
	public void Close()
	{
		UIManager.Instance.ClosePopup1();
	}
	
	public void Buy()
	{	
		int gemCostNeeded = 70;
		// Exactly 70 gems is enough, because the check uses >=.
		if(PlayerData.Gem >= gemCostNeeded)
		{
			PlayerData.Gem -= gemCostNeeded;
			PlayerData.HasBuyDouble = true;
			
			FlurryManager.BuyThings("Double");
			
			Close();
		}
		else
		{
			PopupWin.contentType = PopWinContent.LackGem;
			UIManager.Instance.ShowPopup2(WindowName.PopupWin);
		}		
	}
}
