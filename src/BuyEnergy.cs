/*
 * A popup that refills energy for a flat 10 gems, then closes and reports the purchase. The first
 * purchase only sets HasBuyEnergy, and later purchases also report "EnergyNotFirst". With too few
 * gems it opens the lack-of-gem popup instead.
 */
using UnityEngine;

public class BuyEnergy : WindowBase {
	
	public UILabel gemNum;
	int gemNumNeed = 10;
	
	//simplily calcuate, each energy cost 2 gem
	int GetFullEnergyGem()
	{
		// For example, maxEnergy 10 with 4 energy left gives 2 * 6 = 12.
		return 2 * (EnergyManager.maxEnergy - EnergyManager.GetEnergy());
	}
	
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
		if(PlayerData.Gem >= gemNumNeed)
		{
			PlayerData.Gem -= gemNumNeed;
			EnergyManager.FullEnergy();
			Close();
			
			// "Energy" is reported on every purchase, and "EnergyNotFirst" only when the flag was
			// already set.
			if(!PlayerData.HasBuyEnergy){
				PlayerData.HasBuyEnergy = true;
			} else {
				FlurryManager.BuyThings("EnergyNotFirst");
			}
			
			FlurryManager.BuyThings("Energy");
		}else
		{
			PopupWin.contentType = PopWinContent.LackGem;
			UIManager.Instance.ShowPopup2(WindowName.PopupWin);
		}
	}
	
}
