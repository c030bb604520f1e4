/*
 * A car showroom window that keeps the car on view in carName, which is separate from the player's
 * chosen PlayerData.Car. It redraws the name, upgrade rows and buy or select controls whenever
 * carName changes. Left and Right step the 3D scene to another car and take back the car it now
 * shows. Buying, selecting, recoloring and upgrading all act on that viewed car. Each CarUpateItem
 * calls back into CanUpdateItem and the progress getters during ShowCarInfo, so the rows read
 * carName as it is at that moment.
 */
using UnityEngine;
using Utils;
public class CarData : WindowBase {
	
	public CarUpateItem[] items;
	
	public UILabel carPriceCoin;
	public UILabel carPriceGem;
	
	public UILabel selectLabel;
	
	public UILabel carNameLabel;
	
	CarName carName;
	
	public GameObject buyObj;
	public GameObject selectObj;
	
	public override void Hide(){
		UIManager.Instance.HideWindow(WindowName.Head);
		this.gameObject.SetActiveRecursively(false);
	}
	
	public override void Show(){
		UIManager.Instance.ShowWindow(WindowName.Head);
		
		this.gameObject.SetActiveRecursively(true);
		// carName is reset on every open, so browsing always starts at the selected car.
		carName = PlayerData.Car;

		ShowCarInfo();
	}
	
	void Refresh(){
		ShowCarInfo();
	}
	
	void ShowCarInfo(){

		carNameLabel.text = Singleton<GameData>.Instance.GetCarName(carName).ToUpper();
		
		if(items != null){
			for(int i = 0; i < items.Length; ++i) {
				// The rows read carName through callbacks, so carName must already hold the car
				// being shown before this loop runs.
				items[i].Init();
			}		
		}
		
		// An unowned car shows its coin and gem prices. An owned car shows the select button,
		// which is disabled when that car is already the chosen one.
		if(!PlayerData.HasBuyCar(carName))
		{
			selectObj.SetActiveRecursively(false);
			buyObj.SetActiveRecursively(true);	
		
			carPriceCoin.text = Singleton<GameData>.Instance.GetCarPriceCoin(carName).ToString();
			carPriceGem.text = Singleton<GameData>.Instance.GetCarPriceGem(carName).ToString();
		}
		else
		{
			buyObj.SetActiveRecursively(false);
			selectObj.SetActiveRecursively(true);
			
			if(carName == PlayerData.Car)
			{
				SetSelected();
			}
			else
			{
				SetUnSelect();
			}
		
		}
	}
	
	void SetSelected(){
		selectLabel.text = "SELECTED";
		UIButton btn = selectObj.GetComponent<UIButton>();
		btn.isEnabled = false;
		// The label takes the button's disabled color so it matches the greyed-out button.
		selectLabel.color = btn.disabledColor;
	}
	
	void SetUnSelect(){
		selectLabel.text = "SELECT";
		UIButton btn = selectObj.GetComponent<UIButton>();
		btn.isEnabled = true;
		selectLabel.color = Color.white;
	}
	
	public override void OnEscape(){
		UIManager.Instance.JumpToNextWin(WindowName.MainWin);
	}
	
	//button onclick
	public void Back() {
		UIManager.Instance.JumpToNextWin(WindowName.MainWin);
	}
	
	public void Left() {
		carName = UI3dScene.Instance.ShowLeftCar();
		ShowCarInfo();
	}
	
	public void Right() {
		carName = UI3dScene.Instance.ShowRightCar();
		ShowCarInfo();
	}
	
	public void select() {
		if(PlayerData.HasBuyCar(carName))
		{
			// Selecting an unowned car does nothing, so PlayerData.Car always names an owned car
			// when changed here.
			PlayerData.Car = carName;
			SetSelected();
		}
	}
	
	public void BuyUseCoin() {
		int price = Singleton<GameData>.Instance.GetCarPriceCoin(carName);
		if(PlayerData.Coin >= price)
		{
			// The car is granted and the view redrawn only when UseCoin reports success, even
			// after the balance check passes.
			bool success = PlayerData.UseCoin(price);
			if(success)
			{
				PlayerData.BuyCar(carName);
				ShowCarInfo();	
			
				// The car number sent to analytics is one-based, so enum value 0 is reported as 1.
				FlurryManager.GetCar((int)carName + 1, "Coin");
			}
		}
		else
		{
			PopupWin.contentType = PopWinContent.LackCoin;
			UIManager.Instance.ShowPopup1(WindowName.PopupWin);
		}
	}
	
	public void BuyUseGem() {
		int price = Singleton<GameData>.Instance.GetCarPriceGem(carName);
		if(PlayerData.Gem >= price)
		{
			bool success = PlayerData.UseGem(price);
			if(success)
			{
				PlayerData.BuyCar(carName);
				ShowCarInfo();	
				
				FlurryManager.GetCar((int)carName + 1, "Gem");			
			}
		}
		else
		{
			PopupWin.contentType = PopWinContent.LackGem;
			UIManager.Instance.ShowPopup1(WindowName.PopupWin);
		}
		
	}
	
	public bool HasBuyCar(){
		return PlayerData.HasBuyCar(carName);
	}
	
	public void ChangeColor(){
		if(!HasBuyCar())
			return ;
		
		UI3dScene.Instance.ChangeCarColor();
	}
	
	public bool CanUpdateItem(CarUpadeteType type){
		
		if(!PlayerData.HasBuyCar(carName))
			return false;
		
		int lv = PlayerData.GetCarLv(carName, type);
		// Level 10 is the cap, and GetItemProgressMax draws the full bar from level 10 as well.
		if(lv >= 10) return false;
		
		int coinNeed = Singleton<GameData>.Instance.GetCarItemGold(carName, type, lv);
		MyDebug.Log("goldNeed : " + coinNeed);
		if(coinNeed > PlayerData.Coin)
			return false;			
		
		int prop = Singleton<GameData>.Instance.GetCarProp(carName, lv);
		MyDebug.Log("specPropNeed : " + prop);
		// Car-specific parts are counted under drop index carName+1 and common parts under index
		// 7. The coin cost and both part counts must all be met.
		if(prop > PlayerData.GetDropNum((int)carName+1))
			return false;
		
		int comProp = Singleton<GameData>.Instance.GetCarCommonProp(carName, lv);
		MyDebug.Log("comNeed : " + comProp);
		if(comProp > PlayerData.GetDropNum(7))
			return false;
	
		return true;
	}
	
	public void ShowInfo(CarUpadeteType type)
	{
		// The car and stat reach the CarUpdate popup through static GlobalData fields, not through
		// parameters.
		GlobalData.carName = carName;
		GlobalData.carUpdateType = type;
		UIManager.Instance.ShowPopup1(WindowName.CarUpdate);		
	}
	
	public float GetItemProgressMax(CarUpadeteType type){
		return GetItemProgress(type, 10);
	}
	
	public float GetItemProgress(CarUpadeteType type) {
		
		int lv = PlayerData.GetCarLv(carName, type);	
		return GetItemProgress(type, lv);
	}
	
	/// <summary>
	/// Maps the stored stat for a level onto 0..1. InverseLerp clamps, so a MaxSpeed of 75 gives
	/// 0.5 and 200 gives 1.
	/// </summary>
	float GetItemProgress(CarUpadeteType type, int lv) {
		float val = Singleton<GameData>.Instance.GetCarLvData(carName, type, lv);
		
		switch (type) {

			case CarUpadeteType.Acceleration : 
				// Acceleration and Handling are inverted, so a lower value fills more. For
				// example, an acceleration of 1.5 gives 1 - 0.5 = 0.5.
				return 1 - Mathf.InverseLerp(0f, 3f, val);
			
			case CarUpadeteType.MaxSpeed : 
				return Mathf.InverseLerp(0f, 150f, val);
				
			case CarUpadeteType.Handling : 
				return 1 - Mathf.InverseLerp(0f, 1.5f, val);
				
			case CarUpadeteType.N2o : 
				// N2o starts at 100, so any value at or below 100 shows an empty bar.
				return Mathf.InverseLerp(100f, 200f, val);
				
			case CarUpadeteType.Weight : 
				return Mathf.InverseLerp(0f, 5f, val);
		}

		// Any other stat type gets a small fixed fill of 0.1.
		return 0.1f;
	}
	
}
