/*
 * Shows and performs one upgrade step for one stat of one car. Show reads the car and stat from
 * GlobalData, and ShowItemInfo fills in the title, the three costs (coins, drop 7 and the car's
 * own drop) and the current and next stat values. LevelUp checks the three costs, deducts them and
 * raises the level. The three cost checks are shared by ShowItemInfo to colour costs red, by
 * CanUpdateItem and by LevelUp. Three click handlers record the selected cost slot in idx, and
 * Find later sends the player to the shop or to the mission that drops that item.
 */
using UnityEngine;

public class CarUpdate : WindowBase {
	/// <summary>
	/// Indexed by (int)type in ShowItemInfo, so its order must match the order of the
	/// CarUpadeteType values.
	/// </summary>
	private string[] typeStr = new string[]{"ACCELERATION","SPEED","HANDLING","N2O","WEIGHT"};
	public UILabel title;
	public UILabel[] needNum;
	public UISprite[] itemIcon;
	public UIButton bt;
	/// <summary>
	/// Selected cost slot: 0 is coins, 1 is drop 7 and 2 is the car's own drop. The three Onclick
	/// handlers write it and Find reads it.
	/// </summary>
	private int idx;

	public Transform select;
    public UILabel levelUpText;
    public Transform[] Items;
    public UISprite selectedSprite;
    public UILabel findPlaceLable;

	/// <summary>
	/// Copied from GlobalData on each Show; every cost and level lookup in this class uses this car
	/// and stat pair.
	/// </summary>
	private CarName carName;
	private CarUpadeteType type;

    public UILabel currentScore;
    public UILabel addScore;
    public UILabel maxValue;

    public override void Hide() {
		gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Loads the car and stat before ShowItemInfo, because all of its lookups depend on them. It
	/// then calls CoinOnclick so the selection starts on the coin slot each time the window opens,
	/// and replays the scale tween from its start.
	/// </summary>
	public override void Show() {
		gameObject.SetActiveRecursively(true);
		type = GlobalData.carUpdateType;
		carName = GlobalData.carName;
		ShowItemInfo();
		CoinOnclick();

		TweenScale showAnimation = GetComponentInChildren<TweenScale>();
		if (showAnimation)
		{
			showAnimation.ResetToBeginning();
			showAnimation.PlayForward();
		}
	}
	
	private void ShowItemInfo(){
		title.text = typeStr[(int)type];
		int lv = PlayerData.GetCarLv(carName,type);
        // Set before the max-level check so the car-specific drop icon is correct even when the
        // stat is maxed.
        itemIcon[2].spriteName = GameData.GetDropSpriteName((int)carName + 1);
        // At level 10 or above, the costs and stat preview are hidden and the button is disabled;
        // the early return skips every lookup for a next level.
        if (lv >= 10)
        {
            needNum[0].enabled = false;
            needNum[1].enabled = false;
            needNum[2].enabled = false;
            bt.isEnabled = false;
            levelUpText.color = Color.gray;
            currentScore.enabled = addScore.enabled = false;
            maxValue.enabled = true;
            return;
        }

        // Turns back on everything the max branch turned off, since the same window is reused for
        // other stats and cars.
        bt.isEnabled = true;
        levelUpText.color = Color.white;
        maxValue.enabled = false;
        currentScore.enabled = addScore.enabled = true;

		needNum[0].enabled = true;
        needNum[1].enabled = true;
        needNum[2].enabled = true;
        needNum[0].text = Singleton<GameData>.Instance.GetCarItemGold(carName, type, lv).ToString();

        if (IsEnoughMoney(lv))
        {
            needNum[0].color = Color.white;
        }
        else
        {
            needNum[0].color = Color.red;
        }

        // Shown as held/needed; for example, 3 of drop 7 held against 5 required shows "3/5" in
        // red.
        needNum[1].text = PlayerData.GetDropNum(7).ToString()+"/"+Singleton<GameData>.Instance.GetCarCommonProp(carName, lv).ToString();

        if (IsEnoughComProp(lv))
        {
            needNum[1].color = Color.white;
        }
        else
        {
            needNum[1].color = Color.red;
        }

        // The car-specific drop id is (int)carName + 1, the same offset used in IsEnoughSpecProp,
        // LevelUp and SetFull.
        needNum[2].text = PlayerData.GetDropNum((int)carName+1).ToString() + "/" + Singleton<GameData>.Instance.GetCarProp(carName, lv).ToString();

        if (IsEnoughSpecProp(lv))
        {
            needNum[2].color = Color.white;
        }
        else
        {
            needNum[2].color = Color.red;
        }

        // The preview compares this level with the next; for example, values 50 and 60 show 50 and
        // +10.
        int curData = GetItemData(lv);
        int nextData = GetItemData(lv + 1);

        currentScore.text = curData.ToString();
        addScore.text = "+" + (nextData - curData).ToString();
    }

    /// <summary>
    /// Sets the held counts of the car's own drop and of drop 7 to exactly what the current level
    /// needs, overwriting rather than adding, then redraws. Coins are left unchanged.
    /// </summary>
    public void SetFull()
    {
        int lv = PlayerData.GetCarLv(carName, type);
        int num = Singleton<GameData>.Instance.GetCarProp(carName, lv);

        PlayerData.SetDropNum((int)carName + 1, num);
        int proNum = Singleton<GameData>.Instance.GetCarCommonProp(carName, lv);
        PlayerData.SetDropNum(7, proNum);
        ShowItemInfo();
    }

    public override void OnEscape() {
        UIManager.Instance.ClosePopup1();
    }

	public void Close() {
		UIManager.Instance.ClosePopup1();
	}

    /// <summary>
    /// Acts on the slot last chosen by the Onclick handlers. For a drop slot, a locked source
    /// mission opens the TurnTableWin popup instead; otherwise that level is selected and
    /// LevelInfoWin opens. dropout is one-based, hence the - 1.
    /// </summary>
    public void Find()
    {
        switch (idx)
        {
            case 0:
                GlobalData.ShopPageIdx = Shop.CoinIndex;
                UIManager.Instance.JumpToNextWin(WindowName.Shop);
                break;
            case 1:
                // dropData is indexed by drop id minus one, so index 6 belongs to drop 7 and index
                // (int)carName belongs to drop (int)carName + 1.
                int stage1 = Singleton<GameData>.Instance.dropData[6].dropout - 1;
                if (PlayerData.IsLevelLocked(stage1))
                {
                    UIManager.Instance.ShowPopup1(WindowName.TurnTableWin);
                }
                else
                {
                    GlobalData.SelectedLevel = stage1;
                    UIManager.Instance.JumpToNextWin(WindowName.LevelInfoWin);
                }
                break;
            case 2:
                int stage2 = Singleton<GameData>.Instance.dropData[(int)carName].dropout - 1;

                if (PlayerData.IsLevelLocked(stage2))
                {
                    UIManager.Instance.ShowPopup1(WindowName.TurnTableWin);
                }
                else
                {
                    GlobalData.SelectedLevel = stage2;
                    UIManager.Instance.JumpToNextWin(WindowName.LevelInfoWin);
                }
                break;
        }
    }

    /// <summary>
    /// Returns true only when the car is owned, the stat is below level 10 and all three costs for
    /// the current level are met; it changes no data.
    /// </summary>
    public bool CanUpdateItem()
    {
        if (!PlayerData.HasBuyCar(carName))
        {
            return false;
        }
        int lv = PlayerData.GetCarLv(carName, type);

        if (lv >= 10)
        {
            return false;
        }

        if (!IsEnoughMoney(lv))
        {
            return false;
        }

        if (!IsEnoughComProp(lv))
        {
            return false;
        }

        if (!IsEnoughSpecProp(lv))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each of the three checks re-reads the requirement for the given level and passes when the
    /// held amount is equal to or greater than it.
    /// </summary>
    private bool IsEnoughMoney(int lv)
    {
        int needCoin = Singleton<GameData>.Instance.GetCarItemGold(carName, type, lv);
        if (needCoin > PlayerData.Coin)
        {
            return false;
        }
        return true;
    }

    private bool IsEnoughComProp(int lv)
    {
        int needProp = Singleton<GameData>.Instance.GetCarCommonProp(carName, lv);
        if (needProp > PlayerData.GetDropNum(7))
        {
            return false;
        }
        return true;
    }

    private bool IsEnoughSpecProp(int lv)
    {
        int needProp = Singleton<GameData>.Instance.GetCarProp(carName, lv);
        if (needProp > PlayerData.GetDropNum((int)carName+1))
        {
            return false;
        }
        return true;
    }
	
	/// <summary>
	/// Checks costs in the order coins, drop 7, car drop, and shows one popup for the first
	/// shortage found; both item shortages use the same LackCarItem content.
	/// </summary>
	public void LevelUp() {
		
		int lv = PlayerData.GetCarLv(carName,type);

        if (!IsEnoughMoney(lv))
        {
            PopupWin.contentType = PopWinContent.LackCoin;
            UIManager.Instance.ShowPopup1(WindowName.PopupWin);
            return;
        }

        if (!IsEnoughComProp(lv))
        {
            PopupWin.contentType = PopWinContent.LackCarItem;
            UIManager.Instance.ShowPopup1(WindowName.PopupWin);
            return;
        }

        if (!IsEnoughSpecProp(lv))
        {
            PopupWin.contentType = PopWinContent.LackCarItem;
            UIManager.Instance.ShowPopup1(WindowName.PopupWin);
            return;
        }

        // Coins are taken first; if UseCoin returns false, nothing else is deducted and the level
        // stays as it was.
        int needCoin = Singleton<GameData>.Instance.GetCarItemGold(carName, type, lv);
        if(!PlayerData.UseCoin(needCoin)){
            return;
        }

        int needComProp = Singleton<GameData>.Instance.GetCarCommonProp(carName, lv);
        // Items are removed by adding negative amounts.
        PlayerData.AddDrop(7, -needComProp);

        int needSpecProp = Singleton<GameData>.Instance.GetCarProp(carName, lv);
        PlayerData.AddDrop((int)carName + 1, -needSpecProp);

		PlayerData.AddCarLv(carName,type);
		
		// Redraws after AddCarLv so the costs shown are for the new level, or the max layout once
		// level 10 is reached.
		ShowItemInfo();

        AudioManager.Instance.PlayLevelUp(0.2f);
        // Reports the level held before this upgrade.
        FlurryManager.CarUpdate((int)carName+1, type.ToString(), lv);
	}
	
	public void TurnTable() {
		UIManager.Instance.JumpToNextWin(WindowName.MainWin);
	}

    public void CoinOnclick()
    {
        // Moves the selection frame onto the slot and copies the slot's icon; the coin slot always
        // shows the fixed text "shop".
        idx = 0;
        select.transform.position = Items[0].position;
        selectedSprite.spriteName = itemIcon[0].spriteName;
        findPlaceLable.text = "shop";
    }

    public void Drop7Onclick()
    {
        idx = 1;
        select.transform.position = Items[1].position;
        selectedSprite.spriteName = itemIcon[1].spriteName;
        int dropLevel = Singleton<GameData>.Instance.dropData[6].dropout - 1;
        // Missions are laid out six per row; for example, dropout 10 gives dropLevel 9, row 2 and
        // column 4, shown as "mission\n2-4".
        int row = dropLevel / 6 + 1;
        int column = dropLevel % 6 + 1;
        // A locked mission shows no place text.
        if (PlayerData.IsLevelLocked(dropLevel))
        {
            findPlaceLable.text = string.Empty;
            return;
        }

        findPlaceLable.text = "mission\n" + row + "-" + column;
    }

    /// <summary>
    /// Works the same as Drop7Onclick, but for the current car's own drop.
    /// </summary>
    public void SpecDropOnclick()
    {
        idx = 2;
        select.transform.position = Items[2].position;
        selectedSprite.spriteName = itemIcon[2].spriteName;
        int dropLevel = Singleton<GameData>.Instance.dropData[(int)carName].dropout - 1;

        int row = dropLevel / 6 + 1;
        int column = dropLevel % 6 + 1;
        if (PlayerData.IsLevelLocked(dropLevel))
        {
            findPlaceLable.text = string.Empty;
            return;
        }

        findPlaceLable.text = "mission\n" + row + "-" + column;
    }

    /// <summary>
    /// Converts the raw table value for the given level into a display number, truncated to an int.
    /// InverseLerp clamps to 0..1, so every stat except MaxSpeed ends up in 0..100.
    /// </summary>
    private int GetItemData(int lv)
    {
        float rawData = Singleton<GameData>.Instance.GetCarLvData(carName, type, lv);
        float returndedData = 0;

        switch (type)
        {
            case CarUpadeteType.Acceleration:
                // Lower raw values score higher; for example, raw 1.5 gives (1 - 0.5) * 100 = 50,
                // and raw 3 or more gives 0.
                returndedData = (1 - Mathf.InverseLerp(0, 3f, rawData)) * 100;
                break;
            case CarUpadeteType.MaxSpeed:
                // Not normalised; for example, raw 120 shows as 180.
                returndedData = (rawData * 1.5f);
                break;
            case CarUpadeteType.Handling:
                // For example, raw 0.3 gives (1 - 0.2) * 100 = 80.
                returndedData = (1 - Mathf.InverseLerp(0, 1.5f, rawData)) * 100;
                break;
            case CarUpadeteType.N2o:
                // Maps raw 100..200 onto 0..100; for example, raw 150 gives 50.
                returndedData = (Mathf.InverseLerp(100f, 200f, rawData)) * 100;
                break;
            case CarUpadeteType.Weight:
                // For example, raw 2 gives 0.4 * 100 = 40.
                returndedData = (Mathf.InverseLerp(0, 5, rawData)) * 100;
                break;
        }
        return (int)returndedData;
    }
}
