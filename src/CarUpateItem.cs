/*
 * One upgrade row in the car window. CarData calls Init on each refresh, and Init finds the parent
 * CarData if none is assigned. The row shows its upgrade button only when the viewed car is owned
 * and the stat can be upgraded, and shows the info button otherwise. Both bars are filled from
 * CarData: one for the current level and one for level 10.
 */
using UnityEngine;
using Utils;
public class CarUpateItem : MonoBehaviour {
	
	
	public GameObject update;
	
	public GameObject info;
	
	public UISprite progressBar;
	
	public UISprite progreesBarFull;
	
	public CarUpadeteType updateType;
	
	public CarData carData;
	
	public void Init () {
		if(this.carData == null)
		{
			this.carData = NGUITools.FindInParents<CarData>(this.gameObject);
		}
		
		SetData();
	}
	
	void SetData()
	{
		if(!carData.HasBuyCar())
		{
			update.active = false;
			info.active = true;			
		}
		else if(carData.CanUpdateItem(updateType))
		{
			info.active = false;
			update.active = true;
		}
		else
		{
			update.active = false;
			info.active = true;		
		}
		
		progressBar.fillAmount = carData.GetItemProgress(updateType);
		progreesBarFull.fillAmount = carData.GetItemProgressMax(updateType);
	}
	
	
	
	//button onclick
	public void UpdateItem() {
		ShowCarInfo();
	}
	
	//button onclick
	public void Info() {
		ShowCarInfo();
	}
	
	void ShowCarInfo(){
		// Rows for an unowned car open no popup.
		if(!carData.HasBuyCar())
			return ;
		
		carData.ShowInfo(updateType);
	}
}
