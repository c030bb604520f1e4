/*
 * Shows a two-second banner about a prop attack: who used which prop on whom. Each message method
 * first clears any banner still showing and cancels its pending Hide. It then enables the sprites
 * and labels for its case and schedules Hide 2 s later.
 */
using UnityEngine;

public class UIShowPropAttack : MonoBehaviour {
	public UISprite from;
	public UISprite[] to;
	public UILabel fromYou;
	public UILabel toYou;
	public UISprite prop;
	public UISprite arrow;
	
	private bool isShowMsg;
	// Use this for initialization
	void Awake ()
	{
		Hide();
	}
	
	private void Show()
	{
	}
	
	private void Hide()
	{
		toYou.enabled = false;
		fromYou.enabled = false;
		prop.enabled = false;
		arrow.enabled = false;
		from.enabled = false;
		for (int i = 0; i < to.Length; i++) {
			to[i].enabled = false;
		}
		isShowMsg = false;
	}
	
	public void ShowUserAttackMessage(PropType prop, CharacterName[] to)
	{
		// An empty target list leaves the current banner as it is.
		if (to.Length < 1) {
			return;
		}
		
		if (isShowMsg) {
			Hide();
			CancelInvoke("Hide");
		}
		this.prop.enabled = true;
		this.prop.spriteName = GameData.GetPropSpriteName(prop);
		arrow.enabled = true;
		fromYou.enabled = true;
		for (int i = 0; i < to.Length; i++) {
			this.to[i].enabled = true;
			// Character sprites are named by one-based, two-digit index: CharacterName value 0
			// uses "01" and value 11 uses "12".
			this.to[i].spriteName = string.Format("{0:00}", (int)to[i] + 1);
		}
		isShowMsg = true;
		Invoke("Hide", 2);
	}
	
	public void ShowUnderAttackMessage(CharacterName from, PropType prop)
	{
		if (isShowMsg) {
			Hide();
			CancelInvoke("Hide");
		}
		this.prop.enabled = true;
		this.prop.spriteName = GameData.GetPropSpriteName(prop);
		arrow.enabled = true;
		this.from.enabled = true;
		this.from.spriteName = string.Format("{0:00}", (int)from + 1);
		toYou.enabled = true;
		isShowMsg = true;
		Invoke("Hide", 2);
	}
	
	/// <summary>
	/// Shows the prop with both the fromYou and toYou labels and no character sprite.
	/// </summary>
	public void BoomrangMessage(PropType prop)
	{
		if (isShowMsg) {
			Hide();
			CancelInvoke("Hide");
		}
		this.prop.enabled = true;
		this.prop.spriteName = GameData.GetPropSpriteName(prop);
		arrow.enabled = true;
		fromYou.enabled = true;
		toYou.enabled = true;
		isShowMsg = true;
		Invoke("Hide", 2);
	}
}
