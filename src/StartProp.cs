/*
 * Pre-race start prop button. Show sets the icon and, when none are owned, greys it and turns the
 * glow off, except on level 1, where the prop always looks available. A click on level 1 first
 * grants one if none are owned, so it is free there; otherwise owning none opens the shop on the
 * prop page, and owning some applies one through CarsManager and notifies GameManager.
 */
using UnityEngine;

/// <summary>
/// 游戏内物品
/// </summary>
public class StartProp : MonoBehaviour
{
    public UISprite startPropIcon;

    public PropType props;

    public UISprite bgLight;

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
                                           "ink"};


    public void Show()
    {
        if (startPropIcon == null)
        {
            startPropIcon = GetComponent<UISprite>();
        }

        startPropIcon.spriteName = propIconName[(int)props];

        if (GlobalData.SelectedLevel > 1 && PlayerData.GetStartProp(props) < 1)
        {
            bgLight.enabled = false;
            // Grey at 0.7 marks a prop the player has none of; full white in the other branch
            // restores it.
            startPropIcon.color = new Color(0.7f, 0.7f, 0.7f, 1);
        }
        else
        {
            bgLight.enabled = true;
            startPropIcon.color = new Color(1.0f, 1.0f, 1.0f, 1);
        }
    }



    public void Onclick()
    {
        if (GlobalData.SelectedLevel == 1 && PlayerData.GetStartProp(props) < 1)
        {
            PlayerData.AddStartProp(props, 1);
        }

        if (PlayerData.GetStartProp(props) < 1)
        {
            // Tells Shop.Show which page to open on.
            GlobalData.ShopPageIdx = Shop.PropIndex;
            UIManager.Instance.JumpToNextWin(WindowName.Shop);
        }
        else
        {
            // Applies the prop, tells GameManager a start prop was chosen, then removes one from
            // the stored count.
            CarsManager.Instance.UseStartProp(props);
            GameManager.Instance.OnStartPropSelect();
            PlayerData.DecStartProp(props);
        }
    }
}
