/*
 * Sale popup that counts down the same 48-hour offer as SaleTimeCountDown and sells a bundle for
 * 78 gems. Show closes at once when HasBuySale is set, and Hide also unloads the 3D sale display
 * that Show loads. A purchase deducts the gems, grants start props and the Lunel character, saves
 * prefs, opens the GetSaleObj popup and marks the sale bought; too few gems opens the lack-gem
 * popup instead.
 */
using UnityEngine;

public class SaleWin : WindowBase 
{

    public UILabel leftSaleTime;

	private System.DateTime endTick;
	private System.TimeSpan timeSpan ;

	public void Start()
	{
        // The deadline is 48 hours after the time stored under EnterTick.
        endTick = System.DateTime.Parse(PlayerPrefs.GetString("EnterTick")).AddHours(48);
	}


    void Update()
    {
		if (endTick > System.DateTime.Now) 
		{
			timeSpan = endTick - System.DateTime.Now;
			leftSaleTime.text = string.Format("{0:00}:{1:00}:{2:00}", (int)timeSpan.TotalHours,timeSpan.Minutes,timeSpan.Seconds);
		} 
		else 
		{
			leftSaleTime.text = "00:00:00";
			PlayerData.HasBuySale = true;
			// Deactivates directly instead of calling Hide, so the 3D sale display is not unloaded
			// on this path.
			this.gameObject.SetActiveRecursively(false);
		}
    }

    #region Widget
    public override void Hide()
    {
        this.gameObject.SetActiveRecursively(false);
        UI3dScene.HideSaleShow();
    }

    public override void Show()
    {
        // A bought (or expired) sale is not shown again.
        if (PlayerData.HasBuySale)
        {
            Hide();
            return;
        }

        this.gameObject.SetActiveRecursively(true);
        UI3dScene.LoadSaleShow();
    }

    public override void OnEscape()
    {
        UIManager.Instance.ClosePopup1();
    }

    #endregion

    public void Close()
    {
        UIManager.Instance.ClosePopup1();
    }

    public void Buy()
    {
        if (PlayerData.Gem >= 78)
        {
            PlayerData.Gem -= 78;
            PlayerData.AddStartProp(PropType.Shield, 2);
            PlayerData.AddStartProp(PropType.SeekerMissile, 2);
            PlayerData.AddStartProp(PropType.InvincibleSpeedUp, 1);
            PlayerData.AddStartProp(PropType.ink, 1);

            PlayerData.BuyCharacter(CharacterName.Lunel);

            PlayerPrefs.Save();
            UIManager.Instance.ShowPopup1(WindowName.GetSaleObj);

            // Once set, Show closes this window and SaleTimeCountDown hides itself.
            PlayerData.HasBuySale = true;
            FlurryManager.BuyThings("Sale");
        }
        else
        {
            PopupWin.contentType = PopWinContent.LackGem;
            // Opened with ShowPopup2, while this window itself is opened with ShowPopup1 and
            // closed with ClosePopup1.
            UIManager.Instance.ShowPopup2(WindowName.PopupWin);
        }
    }

}
