/*
 * Character selection window. Left and Right step through characters via UI3dScene, and
 * ShowCharInfo redraws the panel for whatever character is in charName. Owned characters show a
 * select button, disabled and labelled SELECTED when already the active character; unowned ones
 * show a coin price and gift progress. Buying with coins or gifts marks the character owned and
 * redraws, while select stores it as PlayerData.character.
 */
using UnityEngine;

/// <summary>
/// 选择角色窗口
/// </summary>


public class SelectCharacterWin : WindowBase 
{

    /// <summary>
    /// 如果有钱显示价钱
    /// </summary>
    public UILabel charPriceCoin;
    public UISprite charProp;
    public UILabel charPropNum;
    public UILabel selectLabel;
    public GameObject buyObj;
    public GameObject selectObj;

    public UILabel characterName;
    public UISprite characterProp;
    public UILabel propName;
    public UILabel propDescription;


    private CharacterName charName;
    /// <summary>
    /// Sprite names indexed by the integer value of PropType; slot 0 is empty, so value 1 maps to
    /// speedUp.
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
    /// 选角色窗口隐藏
    /// </summary>
    public override void Hide()
    {
        UIManager.Instance.HideWindow(WindowName.Head);
        this.gameObject.SetActiveRecursively(false);
    }


    /// <summary>
    /// 选择角色窗口显示
    /// </summary>
    public override void Show()
    {
        UIManager.Instance.ShowWindow(WindowName.Head);
        this.gameObject.SetActiveRecursively(true);

        // charName is reset to the saved character on every opening.
        charName = PlayerData.character;
        ShowCharInfo();

    }

    private void ShowCharInfo()
    {
        characterName.text = charName.ToString().ToUpper();


        if (PlayerData.HasBuyCharacter(charName))
        {
            buyObj.SetActiveRecursively(false);
            selectObj.SetActiveRecursively(true);
            // An owned character that is not the active one gets an enabled SELECT button.
            if (charName == PlayerData.character)
            {
                SetSelected();
            }
            else
            {
                SetUnSelect();
            }
        }
        else
        {
            selectObj.SetActiveRecursively(false);
            buyObj.SetActiveRecursively(true);
            charPriceCoin.text = GameData.Instance.GetCharacterCoin(charName).ToString();
            charProp.spriteName = GameData.Instance.GetCharacterGiftName(charName);

            int myNum = PlayerData.GetCharacterGift(charName);
            int num = GameData.Instance.GetCharacterGiftNum(charName);
            // Gift progress as owned/required, e.g. 3 owned of 10 needed reads 3/10.
            charPropNum.text = myNum + "/" + num;
        }
        // The prop panel is filled for owned and unowned characters alike; the icon indexes
        // propIconName by the enum value while propData is indexed one lower, e.g. value 6 uses
        // sprite sheild and propData[5].
        PropType prop = GameData.Instance.GetCharacterProp(charName);
        characterProp.spriteName = propIconName[(int)prop];
        propName.text = GameData.Instance.propData[(int)prop - 1].name.ToLower();
        propDescription.text = GameData.Instance.propData[(int)prop - 1].introduce.ToLower();
    }

    /// <summary>
    /// ESC退出键
    /// </summary>
    public override void OnEscape()
    {
        UIManager.Instance.JumpToNextWin(WindowName.MainWin);
    }


    /// <summary>
    /// 选角色退出
    /// </summary>
    public void Back()
    {
        UIManager.Instance.JumpToNextWin(WindowName.MainWin);
    }


    /// <summary>
    /// 切换到上一个角色
    /// </summary>
    public void Left()
    {

        // UI3dScene switches the shown model and returns which character it now shows, which
        // becomes charName.
        charName = UI3dScene.Instance.ShowLeftChar();

        ShowCharInfo();
    }


    /// <summary>
    /// 切换到下一个角色
    /// </summary>
    public void Right()
    {

        charName = UI3dScene.Instance.ShowRightChar();

        ShowCharInfo();
    }


    public void BuyUseCoin()
    {
        int coin = GameData.Instance.GetCharacterCoin(charName);
        // The balance check decides whether the lack-coin popup appears; the character is only
        // bought if UseCoin also returns true.
        if (PlayerData.Coin >= coin)
        {
            bool result = PlayerData.UseCoin(coin);
            if (result)
            {
                PlayerData.BuyCharacter(charName);
                ShowCharInfo();
            }
            // Analytics reports the character as its enum value plus one.
            FlurryManager.GetCharacter((int)charName + 1, "Coin");
        }
        else
        {
            PopupWin.contentType = PopWinContent.LackCoin;
            UIManager.Instance.ShowPopup1(WindowName.PopupWin);
        }
    }


    public void BuyUseProp()
    {
        int num = GameData.Instance.GetCharacterGiftNum(charName);
        // Only a required count above the owned count blocks the purchase; equal counts are
        // enough.
        if (num > PlayerData.GetCharacterGift(charName))
        {
            PopupWin.contentType = PopWinContent.LackGift;
            UIManager.Instance.ShowPopup1(WindowName.PopupWin);
        }
        else
        {
            // Spends the required gift count before marking the character owned.
            PlayerData.UseCharacterGift(charName, num);
            PlayerData.BuyCharacter(charName);
            ShowCharInfo();
            FlurryManager.GetCharacter((int)charName + 1, "Gift");
        }
    }


    public void select()
    {
        // Only owned characters can become the active one.
        if (PlayerData.HasBuyCharacter(charName))
        {
            PlayerData.character = charName;
            SetSelected();
        }
    }


    private void SetSelected()
    {
        selectLabel.text = "SELECTED";
        UIButton bt = selectObj.GetComponent<UIButton>();
        bt.isEnabled = false;
        // The label takes the button's disabled color so the whole control looks inactive.
        selectLabel.color = bt.disabledColor;
    }

    private void SetUnSelect()
    {
        selectLabel.text = "SELECT";
        UIButton bt = selectObj.GetComponent<UIButton>();
        bt.isEnabled = true;
        // Resets the label to white after SetSelected had tinted it.
        selectLabel.color = Color.white;
    }
}
