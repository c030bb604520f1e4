/*
 * Shows the detail window for the level held in GlobalData.SelectedLevel: title, scene preview,
 * mode, goal, stars, drop rewards and best time. The head bar and an Android feature view are
 * shown alongside it. GameStart spends one energy to load the level's scene, or opens the
 * buy-energy popup when none is left. Back and escape return to the level list.
 */
using UnityEngine;

public class LevelInfoWin : WindowBase {
	public UILabel bestTimeLabel;
	public GameObject[] yellowStars;
	public GameObject[] blueStars;

	public GameObject reward1;

	public GameObject reward2;

	public GameObject reward3;

	public GameObject reward4;

	public UILabel reward1Num;

	public UISprite reward2Icon;

	public UISprite reward3Icon;

	public UISprite reward4Icon;

	public UILabel titleLable;

	public UITexture miniScene;
    
	public UILabel playerRank;
    
	public UILabel mode;

	public UILabel goal;
	
	public override void Hide ()
	{
        // The head bar and the feature view are shown and hidden together with this window.
        UIManager.Instance.HideWindow(WindowName.Head);
		gameObject.SetActiveRecursively (false);
		hideFeatureView();
	}

	public override void Show ()
	{
        UIManager.Instance.ShowWindow(WindowName.Head);
        gameObject.SetActiveRecursively(true);
		SetLevelInfo();
        CheckStar();
		ShowReward();
		SetBestTime();
		showFeatureView();
	}
	
	public void ShowReward(){
		// The first reward label shows GetLevelReward(3) prefixed with X.
		reward1Num.text = "X"+ GameData.Instance.GetLevelReward(3);
		int[] tempReward = GameData.Instance.levelDatas[GlobalData.SelectedLevel].drops;
		// Reward slots 2 to 4 take the level's drops in order. Slots beyond the drop count are
		// hidden, and more than three drops leave all slots unchanged.
		switch(tempReward.Length)
		{
		case 0:
			reward2.SetActiveRecursively(false);
			reward3.SetActiveRecursively(false);
			reward4.SetActiveRecursively(false);
			break;
		case 1:
			reward2Icon.spriteName = GameData.GetDropSpriteName(tempReward[0]);
			reward3.SetActiveRecursively(false);
			reward4.SetActiveRecursively(false);
			break;
		case 2:
			reward2Icon.spriteName = GameData.GetDropSpriteName(tempReward[0]);
			reward3Icon.spriteName = GameData.GetDropSpriteName(tempReward[1]);
			reward4.SetActiveRecursively(false);
			break;
		case 3:
			reward2Icon.spriteName = GameData.GetDropSpriteName(tempReward[0]);
			reward3Icon.spriteName = GameData.GetDropSpriteName(tempReward[1]);
			reward4Icon.spriteName = GameData.GetDropSpriteName(tempReward[2]);
			break;
		}
	}

	public void SetLevelInfo ()
	{
		int level=GlobalData.SelectedLevel;
		// There are six levels per page, so level 13 is titled "3-2".
		int bigPage = level /6 + 1;
	 	int smallPage = level %6 + 1;
		//"1-1"
		titleLable.text = bigPage + "-" + smallPage;
		miniScene.mainTexture = GameData.Instance.GetSceneTexture (level);

		// A game type not listed here keeps the previous mode text.
		GameType type = GameData.Instance.GetGameType ();
		switch (type) {
		case GameType.Boss:
	                mode.text = "boss mode";
			break;
		case GameType.Coin:
			mode.text = "coins mode";
			break;
		case GameType.Knockout:
			mode.text = "timeout mode";
			break;
		case GameType.RacingSpeed:
			mode.text = "speed mode";
			break;
		case GameType.Racing:
			mode.text = "prop mode";
			break;
		}
		// Coin levels have no placement goal; all other levels ask for a top 3 finish.
		if (type == GameType.Coin) {
			goal.text = string.Empty;
		} else {
			goal.text = "[b]top 3[-]";
		}
		
	}
	
	private void CheckStar ()
	{
        if (GameData.Instance.GetGameType() == GameType.Coin)
        {
            ShowStar(-1);
        }
        else
        {
            ShowStar(PlayerData.GetLevelStar(GlobalData.SelectedLevel));
        }
	}
	
	void ShowStar (int starNum)
	{
        // -1 hides all stars and 0 hides the yellow ones. 1 leaves yellow 1 with blue 0 and 2, 2
        // leaves yellow 0 and 1 with blue 2, and 3 leaves only the yellow ones.
        switch (starNum)
        {
            case -1:
                for (int i = 0; i < yellowStars.Length; i++)
                {
                    yellowStars[i].active = false;
                }
                for (int i = 0; i < blueStars.Length; i++)
                {
                    blueStars[i].active = false;
                }
                break;
            case 0:
                for (int i = 0; i < yellowStars.Length; i++)
                {
                    yellowStars[i].active = false;
                }
                break;
            case 1:
                yellowStars[0].active = false;
                yellowStars[2].active = false;
                blueStars[1].active = false;
                break;
            case 2:
                blueStars[0].active = false;
                blueStars[1].active = false;
                yellowStars[2].active = false;
                break;
            case 3:
                for (int i = 0; i < blueStars.Length; i++)
                {
                    blueStars[i].active = false;
                }
                break;
        }
	}
	
	
	public override void OnEscape ()
	{
		UIManager.Instance.JumpToNextWin (WindowName.SelectLevelWin);
	}
	public void Back(){
        MyDebug.Log("Back!!!");
        UIManager.Instance.JumpToNextWin(WindowName.SelectLevelWin);
	}
	
    public void GameStart()
    {
        // With no energy, the buy-energy popup opens instead and nothing is spent.
        if (EnergyManager.GetEnergy() > 0)
        {
            MyDebug.Log("Game Start!");
            // The scene load starts before energy is spent and before the window hides; the coin
            // cooldown and the furthest level are recorded after that.
            SceneManager.MoveToGameScene(GameData.Instance.GetLevelScene(GlobalData.SelectedLevel));
            EnergyManager.CostOneEnergy();
            Hide();
			if(GameData.Instance.GetGameType()==GameType.Coin){
				// Starting a coin level sets its cooldown, which the level buttons read to block
				// replays until it ends.
				PlayerData.SetCoinLvCanPlayTime(GlobalData.SelectedLevel);
			}
            // NextLevelIdx only grows, up to the highest level ever started.
            if (GlobalData.SelectedLevel > PlayerData.NextLevelIdx)
            {
                PlayerData.NextLevelIdx = GlobalData.SelectedLevel;
            }
        }
        else
        {
            UIManager.Instance.ShowPopup1(WindowName.BuyEnergy);
        }
    }

    public void showFeatureView()
    {
        AndroidController.showFeatureView(FeatureViewPosType.BOTTOM_LEFT);
    }

    public void hideFeatureView()
    {
        AndroidController.hideFeatureView();
    }
	
	void SetBestTime(){
		GameType type = GameData.Instance.GetGameType ();
		if(type == GameType.Coin || type == GameType.Knockout){
			bestTimeLabel.enabled = false;
		}
		float bestTime = PlayerData.GetLevelBestTime (GlobalData.SelectedLevel);
		// float.MaxValue is treated as no recorded time.
		if (bestTime != float.MaxValue) {
			bestTimeLabel.enabled = true;
			// The time in seconds splits into minutes and seconds with hundredths: 75.5 gives
			// "01:15.50".
			bestTimeLabel.text = "best time: [ffc011]" + string.Format("{0:00}:{1:00.00}", (int)bestTime/60, bestTime%60);

		}
		else{
			bestTimeLabel.enabled = false;
		}
	}
}
