/*
 * Shows the time left in a 48-hour sale counted from the stored EnterTick time, and hides itself
 * once the sale is bought or has run out.
 */
using UnityEngine;

public class SaleTimeCountDown : MonoBehaviour {
	
	public UILabel leftSaleTime;
	
	private System.DateTime endTick;
	private System.TimeSpan timeSpan ;
	
	
	public void Start()
	{
		if (PlayerData.HasBuySale)
		{
			Hide();
			return;
		}
		
		endTick = System.DateTime.Parse(PlayerPrefs.GetString("EnterTick")).AddHours(48);
	}
	
	
	void Update()
	{
		if (endTick > System.DateTime.Now)
		{
			timeSpan = endTick - System.DateTime.Now;
			// TotalHours is cast instead of using Hours so the count can pass 24, e.g. 30h 5m 9s
			// left reads 30:05:09.
			leftSaleTime.text = string.Format("{0:00}:{1:00}:{2:00}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
		}
		else
		{
			leftSaleTime.text = "00:00:00";
			// Expiry is stored as HasBuySale, so Start hides this timer right away on later loads.
			PlayerData.HasBuySale = true;
			Hide();
		}
	}
	
	
	void Hide()
	{
		this.gameObject.SetActiveRecursively(false);
	}
}
