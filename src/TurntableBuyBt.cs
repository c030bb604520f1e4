/*
 * Shows the spin price stored in PlayerData.TurnTablePrice: a free label at zero or less, or a gem
 * count otherwise. ChangePrice raises that stored price after each spin.
 */
using UnityEngine;

public class TurntableBuyBt : MonoBehaviour {
	public UILabel free;
	public UISprite gem;
	public UILabel gemNum;
	public int gemNeed;
	
	private void OnEnable()
	{
		Show();
	}
	
	public void Show()
	{
		gemNeed = PlayerData.TurnTablePrice;
		if (gemNeed <= 0) {
			free.enabled = true;
			gemNum.enabled = gem.enabled = false;
		} else {
			free.enabled = false;
			gemNum.enabled = gem.enabled = true;
			gemNum.text = "x" + gemNeed;
		}
	}
	
	public void ChangePrice()
	{
		if (gemNeed <= 0) {
			// A free spin is followed by a price of 5, and each later spin adds 2. The stored
			// value is clamped to 15, so 15 becomes 17 here but 15 is saved.
			gemNeed = 5;
		} else {
			gemNeed += 2;
		}
		PlayerData.TurnTablePrice = Mathf.Clamp(gemNeed, 0, 15);
	}
}
