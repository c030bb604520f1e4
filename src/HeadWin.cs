/*
 * Keeps the top bar's coin, gem, star and energy labels and an energy refill countdown in step
 * with player data. Show writes the labels and caches the values. Update re-runs Show whenever a
 * cached coin, gem or energy value differs, and refreshes the countdown each frame. The buy
 * buttons route to a shop page or to the energy popup.
 */
using UnityEngine;
using System;

public class HeadWin : WindowBase {
	public UILabel coinNum;
	public UILabel gemNum;
	public UILabel starNum;
	public UILabel lifeNum;
	public UILabel EnergyTimeLeft;
	public UISprite energyTimeBG;
	
	private int lastCoinNum;
	private int lastGemNum;
	private int lastEnergyNum;
	
	private DateTime fullTime;
	private DateTime current;
	private TimeSpan gap;

	public void Start(){
	}
	
	public override void Hide ()
	{
		gameObject.SetActiveRecursively (false);
	}
	public override void Show ()
	{
		gameObject.SetActiveRecursively (true);
		coinNum.text = PlayerData.Coin.ToString();
		gemNum.text = PlayerData.Gem.ToString();
		starNum.text = PlayerData.Stars.ToString();
		lifeNum.text = EnergyManager.GetEnergy().ToString();
		lastGemNum = PlayerData.Gem;
		lastCoinNum = PlayerData.Coin;
		lastEnergyNum = EnergyManager.GetEnergy();
		CheckEnergyFullTime();
	}
	
	public void Update(){
		// Stars are not watched, so a star change alone does not refresh the labels.
		if (PlayerData.Gem != lastGemNum
		    || PlayerData.Coin != lastCoinNum
		   	|| EnergyManager.GetEnergy() != lastEnergyNum) {
			Show();
		}
		CheckEnergyFullTime();
	}
	
	public void CheckEnergyFullTime(){
		// A hidden timer stays hidden while energy is full.
		if(!energyTimeBG.enabled && EnergyManager.IsEnergyFull()){
			return;
		}
		fullTime = EnergyManager.GetFullTime();
		current = DateTime.Now;
		gap = fullTime - current;
		if(gap.TotalSeconds <= 0){
			energyTimeBG.enabled = false;
			EnergyTimeLeft.enabled = false;
		}else{
			// Only the remainder within each 900-second span is shown: a gap of 1000 seconds gives
			// 100, printed as "01:40".
			int seconds = (int)gap.TotalSeconds%900;
			EnergyTimeLeft.text = string.Format("{0:00}:{1:00}",seconds/60, seconds%60);
			energyTimeBG.enabled = true;
			EnergyTimeLeft.enabled = true;
		}
		
	}
	
	public override void OnEscape ()
	{		
	}
	
	public void BuyCoin ()
	{
		GlobalData.ShopPageIdx = Shop.CoinIndex;
		UIManager.Instance.JumpToNextWin (WindowName.Shop);
	}
	
	public void BuyJew ()
	{
		GlobalData.ShopPageIdx = Shop.JewIndex;
		UIManager.Instance.JumpToNextWin (WindowName.Shop);
	}
	
	public void BuyEnergy ()
	{
		// Tapping is ignored when energy is already full.
		if (EnergyManager.IsEnergyFull ()) {
			return;
		} else {
			UIManager.Instance.ShowPopup1 (WindowName.BuyEnergy);
		}
	}
}
