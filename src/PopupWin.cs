/*
 * Generic popup whose text and buttons depend on the static contentType, which must be set before
 * Show. contentType is cast to an index into contentStr, so the enum order has to match the string
 * order. CoinLvCD shows only an OK button with a formatted countdown; every other type shows Yes
 * and No. Close chooses between the two popup levels by the layer this window is on.
 */
using UnityEngine;

public class PopupWin : WindowBase 
{
	public GameObject yes;
	public GameObject no;
    public GameObject ok;
    public UILabel content;

	public static PopWinContent contentType;
	

	
    /// <summary>
    /// Split as value / 60 and value % 60 into the two countdown fields, so 75 shows 01:15.
    /// </summary>
    static public int coinLvCDMinutes = 1;

	string[] contentStr = new string[]{
        "lack of coins, you can buy coins in the store. ",
        "lack of gems, go to store to get more gems?",
		"lack of energy, cost %d gems to recover energy or wait?",
        "lack of gifts, play the  lottery to get gifts.",
        "lack of car parts, play the  lottery to get gifts.",
        "the level can be played again [ff2020]{0:00}:{1:00}[-] later.",
        "would you like to rate us 5 stars on the google play?"
	};

	public override void Hide ()
	{
        gameObject.SetActiveRecursively(false);
	}
	
	public override void Show ()
	{
        gameObject.SetActiveRecursively(true);

        if (contentType == PopWinContent.CoinLvCD)
        {
            ok.gameObject.SetActiveRecursively(true);
            yes.gameObject.SetActiveRecursively(false);
            no.gameObject.SetActiveRecursively(false);
            // The two-digit formats pad both fields, so the default value 1 displays as 00:01.
            content.text = string.Format(contentStr[(int)contentType], coinLvCDMinutes / 60, coinLvCDMinutes % 60);
        }
        else
        {
            ok.gameObject.SetActiveRecursively(false);
            yes.gameObject.SetActiveRecursively(true);
            no.gameObject.SetActiveRecursively(true);

            content.text = contentStr[(int)contentType];
        }
	}
	
	public override void OnEscape ()
	{
        Close();
	}

    public void Yes()
    {
        // LackEnegy has no action and leaves the popup open; every other handled type closes it
        // first and then navigates.
        switch (contentType)
        {
            case PopWinContent.LackCoin:
                Close();
                // ShopPageIdx chooses which shop tab opens.
                GlobalData.ShopPageIdx = Shop.CoinIndex;
                UIManager.Instance.JumpToNextWin(WindowName.Shop);
                break;

            case PopWinContent.LackEnegy:
                break;

            case PopWinContent.LackGem:
                Close();
                GlobalData.ShopPageIdx = Shop.JewIndex;
                UIManager.Instance.JumpToNextWin(WindowName.Shop);
                break;

            case PopWinContent.LackGift:
                Close();
                // Opened with ShowPopup2, so it stacks at the second popup level.
                UIManager.Instance.ShowPopup2(WindowName.TurnTableWin);
                break;

            case PopWinContent.LackCarItem:
                Close();
                UIManager.Instance.ShowPopup2(WindowName.TurnTableWin);
                break;

            case PopWinContent.Rate:
                Close();
                AndroidController.Rating();
                break;
        }
    }
	
	public void No() 
    {
        Close();
	}

    public void Close()
    {
        // A popup on the Popup2 layer is closed through ClosePopup2, otherwise through
        // ClosePopup1.
        if (this.gameObject.layer == LayerMask.NameToLayer(LayerName.Popup2Layer))
        {
            UIManager.Instance.ClosePopup2();
        }
        else
        {
            UIManager.Instance.ClosePopup1();
        }
    }
}
