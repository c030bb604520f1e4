/*
 * Drives one level button on the level select page: its label, icon, stars, lock state and a
 * cooldown timer for coin levels. Init must run before Show, because Show and Click read the level
 * data it loads. Update runs only while a coin level is still cooling down, and refreshes the
 * countdown text each frame.
 */
using UnityEngine;
using System;

public class LevelInfo : MonoBehaviour {

    public void Init(int lv)
    {
        this.lv = lv;
        levelData = GameData.Instance.GetLevelData(lv);
        SetLevelInfo();
    }
	
	public void Show(){
		// Update stays off unless a coin level on cooldown turns it back on below.
		enabled = false;
		if (PlayerData.IsLevelLocked(lv)) {
			ShowStar(-1);
			LevelStarNeed.text = GameData.Instance.GetLevelNeedStars(lv).ToString();
			GetComponent<UIButton>().enabled = false;
		} else {
			locked.SetActiveRecursively(false);
			if (levelData.gameType == GameType.Coin) {
				ShowStar(-1);
				if(!IsCoinLevelCanPlay()){
					timeCountDown.enabled = true;
					enabled = true;
				}
				
			} else {
				ShowStar(PlayerData.GetLevelStar(lv));
			}
			
			
		}
			
	}
	
	void Update(){
		if (IsCoinLevelCanPlay()) {
			timeCountDown.enabled = false;
		}else{
			timeSpan = endTick - DateTime.Now;
			// Total hours are used so that countdowns of a day or more still show, such as
			// 27:05:00.
			timeCountDown.text = string.Format("{0:00}:{1:00}:{2:00}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
		}
	}
	
	bool IsCoinLevelCanPlay(){
		endTick = PlayerData.GetCoinLvCanPlayTime (lv);		
		return endTick < DateTime.Now;
	}
	
	void SetLevelInfo(){
		icon.spriteName = levelData.gameType.ToString();
		
		if (levelData.gameType == GameType.Boss) {
			label.text = "boss";
		} else {
			// There are six levels per page: level 7 gives "2-2" and level 0 gives "1-1".
			int bigPage = lv /6+1;
			int smallPage = lv%6+1;
			label.text = bigPage + "-" + smallPage;
		}
	}

    void ShowStar(int starNum)
    {
		// -1 hides every star and 0 hides every yellow one. At 2 stars, yellow 0 and 1 and blue 2
		// stay shown; at 3, only the yellow ones stay.
		switch (starNum) {
		case -1:
			for (int i=0; i<stars.Length; i++) {
				stars[i].active = false;
			}
			for (int i=0; i<blueStars.Length; i++) {
				blueStars[i].active = false;
			}
			break;
		case 0:
			for (int i=0; i<stars.Length; i++) {
				stars[i].active = false;
			}
			break;
		case 1:
			stars[0].active = false;
			stars[2].active = false;
			blueStars[1].active = false;
			break;
		case 2:
			blueStars[0].active = false;
			blueStars[1].active = false;
			stars[2].active = false;
			break;
		case 3:
			for (int i=0; i<blueStars.Length; i++) {
				blueStars[i].active = false;
			}
			break;
		}
    }

    public void Click()
    {
        GlobalData.SelectedLevel = lv;
        MyDebug.Log("Onclick!!!!");
		if(levelData.gameType == GameType.Coin && !IsCoinLevelCanPlay()){
			// The minutes come from the remaining time last stored by Update.
			PopupWin.coinLvCDMinutes = (int)timeSpan.TotalMinutes;
			PopupWin.contentType = PopWinContent.CoinLvCD;
            UIManager.Instance.ShowPopup1(WindowName.PopupWin);
			return;
		}
		
        GlobalData.SelectedLevel = lv;
        UIManager.Instance.JumpToNextWin(WindowName.LevelInfoWin);
    }
	[SerializeField] private UISprite icon;
	[SerializeField] private GameObject locked;
	[SerializeField] private GameObject[] stars;
	[SerializeField] private GameObject[] blueStars;
    [SerializeField]
    private UILabel label;
	
	public UILabel LevelStarNeed,timeCountDown;
	private int lv;
	private LevelData levelData;
	private DateTime endTick;
	private TimeSpan timeSpan;
}
