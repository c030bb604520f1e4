/*
 * Shop entry for one start prop: it shows the icon and owned count whenever enabled and buys one
 * unit for num gems on click. Outside the UI scene a successful purchase also closes the enclosing
 * Shop, and too few gems opens the lack-gem popup.
 */
using UnityEngine;

/// <summary>
/// 游戏内物品
/// </summary>
public class ShopProp : MonoBehaviour
{
    public UISprite startPropIcon;
    public UILabel ownNum;

    public PropType propType;
    /// <summary>
    /// Indexed by the integer value of PropType, with slot 0 empty.
    /// </summary>
    string[] propIconName = new string[] { string.Empty,
                                           "speedUp",
                                           "vSpeedUp",
                                           "ufo",
                                           "light",
                                           "seekMissile",
                                           "sheild",
                                           "missile",
                                           "charm",
                                           "invisible",
                                           "boom",
                                           "ink" };

    /// <summary>
    /// Gem price of one unit; 30 unless changed in the inspector.
    /// </summary>
    public int num = 30;

    public void OnEnable()
    {
        Show();
    }


    private void Show()
    {
        startPropIcon.spriteName = propIconName[(int)propType];
        ownNum.text = "own:" + PlayerData.GetStartProp(propType);
    }

    /// <summary>
    /// 用宝石购买起始道具
    /// </summary>
    public void Onclick()
    {
        if(PlayerData.Gem >= num)
        {
            PlayerData.UseGem(num);
            PlayerData.AddStartProp(propType, 1);
            // Redraws so the owned count includes the unit just bought.
            Show();

            if (!SceneManager.isUIScene)
            {
                // GetComponentInParent means this item must sit under a Shop in the hierarchy.
                transform.GetComponentInParent<Shop>().Back();
            }

            // The purchase is reported under the icon's sprite name.
            FlurryManager.BuyThings(startPropIcon.spriteName);

        }
        else
        {
            PopupWin.contentType = PopWinContent.LackGem;
            UIManager.Instance.ShowPopup2(WindowName.PopupWin);
            
        }
    
    }
}
