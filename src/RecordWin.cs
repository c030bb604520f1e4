/*
 * Results screen after a race. Show hides everything but the root and starts ShowCor, which shows
 * the player's big rank, waits, may start the boss level, then reveals the table. The table
 * refreshes once a second through InvokeRepeating: knockout races call ShowGetOffPlayer, other
 * races ShowRecord, both reading GameManager's record array, where unfinished racers are null.
 * Stars and best times are written to PlayerData and GlobalData here, and Continue computes
 * rewards and moves on.
 */
using UnityEngine;
using System.Collections;

public class RecordWin : WindowBase 
{
	public UILabel bestTimeLabel;
	public RankRecord[] ranks;

	public UILabel titleLable;
	public UITexture miniScene;
	
	public UISprite rank;
	public UILabel rankTailer;
	
	/// <summary>
	/// Components written as 0 to 255 and divided by 255 into Unity's 0 to 1 range.
	/// </summary>
	Color yellow = new Color(255, 192, 17, 255) / 255;	

	/// <summary>
	/// Indexed by rank directly, so index 0 is a placeholder and ranks 1 to 6 use entries 1 to 6.
	/// </summary>
	string[] rankStr = new string[]{
		"",
		"No1", 
		"No2", 
		"No3",
		"No4",
		"No5",
		"No6"
	};
	
	string[] rankTailerStr = new string[]{
		"",
		"ST", 
		"ND", 
		"RD",
		"TH",
		"TH",
		"TH"
	};
	
	/// <summary>
	/// These three fields carry progress between the repeating refresh calls; -1 means not yet set.
	/// </summary>
	private bool foundPlayer = false;
	int biggestRank = -1;
	int lastRK = -1;
	
	public int dropItem1 = -1;
	public int dropItem2 = -1;
	public int coinNum   = 0;
	
	public override void Hide ()
	{
		gameObject.SetActiveRecursively(false);
        hideFeatureView();        
	}
	
	public override void Show ()
	{
		// Children are deactivated but the root is reactivated so the coroutine can run while the
		// table stays hidden.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
		StartCoroutine("ShowCor");
	}
	
	public void showFeatureView()
	{
		AndroidController.showFeatureView(FeatureViewPosType.UP_MIDDLE);
	}
	
	public void hideFeatureView()
	{
		AndroidController.hideFeatureView();
	}
	
	IEnumerator ShowCor()
	{
		ShowBigRank();
        yield return new WaitForSeconds(1.2f);

        if (GameManager.Instance.IsBossLv())
        {
            GameManager.Instance.BossLvStart();
            yield return new WaitForSeconds(0.3f);
        }
        ShowRecordWin();
	}
	
	void ShowBigRank()
	{
		int rk = GetPlayerRank();
        // Stored globally so RewardWin shows the same rank.
        GlobalData.rank = rk;
		
		rank.gameObject.active = true;
		rankTailer.gameObject.active = true;
		
		rank.spriteName = rankStr[rk];
		rankTailer.text = rankTailerStr[rk];
		
		// Ranks 1 to 3 play the win sound.
		if(rk <= 3)
		{
			AudioManager.Instance.PlayWin();
		}
		else
		{
			AudioManager.Instance.PlayLose();
		}
	}
	
    void ShowRecordWin()
    {
        gameObject.SetActiveRecursively(true);

        rank.gameObject.active = false;
        rankTailer.gameObject.active = false;
		
		SetLevelInfo();
		
		if(GlobalData.gameType == GameType.Knockout)
		{
	       InvokeRepeating("ShowGetOffPlayer", 0, 1);
		}
		else
		{
			InvokeRepeating("ShowRecord", 0, 1);
		}
		
		TweenScale tw = GetComponent<TweenScale>();
		if(tw)
		{
			tw.ResetToBeginning();
			tw.PlayForward();
		}
		
		showFeatureView();
    }
	
	public void SetLevelInfo()
	{
		int level = GlobalData.SelectedLevel;
		
		// Six levels per group, both numbered from 1, so level 8 shows 2-3.
		int gId = level / 6 + 1;
		int lId = level % 6 + 1;
		titleLable.text = gId + "-" + lId;
		miniScene.mainTexture = Singleton<GameData>.Instance.GetSceneTexture(GlobalData.SelectedLevel);
	}

	void ShowGetOffPlayer()
	{
		// biggestRank 0 means the top row is filled, so nothing above remains.
		if(biggestRank == 0)
			return;
		
		RacingResultData[] results = GameManager.Instance.GetRecord();
		// After the player is found, later passes scan only rows above the lowest index filled so
		// far; biggestRank drops to the first row filled in the pass.
		if(biggestRank != -1)
		{
			int rk = biggestRank;
			for(int i=0; i<rk; i++)
			{
				if(results[i] != null)
				{
					if(i < biggestRank)
						biggestRank = i;
					
					ranks[i].name.text = results[i].characterName.ToLower();	
					float t = results[i].time;
					// Minutes and seconds with hundredths, so 75.5 s shows 01:15.50.
					ranks[i].time.text = string.Format("{0:00}:{1:00.00}", (int)(t / 60), (t % 60));
				}
			}
		}
		else
		{
			// Until the player appears, every arrived row is filled; empty rows after the player's
			// row are hidden once it is found.
			for(int i=0; i< results.Length; i++)
			{
				if(results[i] == null) 
				{
					if(foundPlayer)
						ranks[i].gameObject.SetActiveRecursively(false);
					continue;
				}
				
				ranks[i].name.text = results[i].characterName.ToLower();
				float t = results[i].time;
				ranks[i].time.text = string.Format("{0:00}:{1:00.00}", (int)(t / 60), (t % 60));
				
				if(results[i].isUser)
				{
					foundPlayer = true;
					
					ranks[i].rk.color = yellow;
					ranks[i].name.color = yellow;
					ranks[i].time.color = yellow;
					
					CheckStar(results[i]);
					biggestRank = i;
				}
			}	
		}
	}
	
	public void ShowRecord()
	{
		RacingResultData[] results = GameManager.Instance.GetRecord();
		
		// No work while the last row is filled or the row after the last one shown has no result
		// yet; lastRK starts at -1, so the first check looks at slot 0.
		if(lastRK == results.Length - 1 || results[lastRK+1] == null)
		{
			return;
		}
		
		for(int i=0; i< results.Length; i++)
		{
			if(results[i] == null) 
			{
				ranks[i].gameObject.SetActiveRecursively(false);
				continue;
			}
			
			if(i > lastRK)
				lastRK = i;
			
			ranks[i].gameObject.SetActiveRecursively(true);
				
			ranks[i].name.text = results[i].characterName.ToLower();
			float t = results[i].time;
			ranks[i].time.text = string.Format("{0:00}:{1:00.00}", (int)(t / 60), (t % 60));
			
			if(results[i].isUser)
			{
				ranks[i].rk.color = yellow;
				ranks[i].name.color = yellow;
				ranks[i].time.color = yellow;
				
				// This runs on every refresh that finds new rows; stars are saved only when
				// higher, so repeats do not add them again.
				CheckBestTime(results[i].time);
				CheckStar(results[i]);
			}
		}
	}

	int GetPlayerRank()
	{
		RacingResultData[] results = GameManager.Instance.GetRecord();
		for(int i=0; i< results.Length; i++)
		{
			if(results[i] == null) 
			{
				continue;
			}

			if(results[i].isUser)
			{
				return results[i].rank;
			}
		}

        // With no user row an error is logged and rank 1 is assumed.
        Debug.LogError("GetPlayerRank");
        return 1;
	}
	
	void CheckStar(RacingResultData result)
	{
        // Boss races give 3 stars for first place and none otherwise; other races give 4 minus
        // rank for ranks 1 to 3, so rank 2 earns 2.
        int starCount = 0;
		if(GlobalData.gameType == GameType.Boss)
		{
            starCount = result.rank == 1 ? 3 : 0;
		}
		else
		{
			starCount = result.rank < 4 ? (4 - result.rank) : 0;
		}

		GlobalData.starNum = starCount;

        FlurryManager.GameResult(GlobalData.SelectedLevel, starCount);

        // Coin races report the result but never change saved stars.
        if (GlobalData.gameType == GameType.Coin)
            return;

        int oldStarCount = PlayerData.GetLevelStar(GlobalData.SelectedLevel);
        if(starCount > oldStarCount)
        {
            PlayerData.SetLevelStar(GlobalData.SelectedLevel, starCount);
            // Only the gain is added to the total, so 1 saved and 3 earned adds 2.
            PlayerData.Stars += starCount - oldStarCount;
        }
	}
	
	void CheckBestTime(float t)
	{
		bestTimeLabel.enabled = true;
		
		float bestTime = PlayerData.GetLevelBestTime(GlobalData.SelectedLevel);
		// The best time is saved only when strictly lower than the stored one.
		if(t < bestTime)
		{
			bestTime = t;
			PlayerData.SetLevelBestTime(GlobalData.SelectedLevel, bestTime);
		}
		
		bestTimeLabel.text = "best time: [ffc011]" + string.Format("{0:00}:{1:00.00}", (int)(bestTime / 60), (bestTime % 60));
	}
	
	public override void OnEscape ()
	{
	}
	
	public void Continue()
	{
		GameManager.Instance.rewardCalc.CalcReward();
		dropItem1 = GameManager.Instance.rewardCalc.dropItem1;
		dropItem2 = GameManager.Instance.rewardCalc.dropItem2;
		coinNum   = GameManager.Instance.rewardCalc.coinNum;

        // With no drop it goes straight to RewardWin, otherwise GetObjectWin comes first.
        if (dropItem1 == -1)
        {
            UIManager.Instance.JumpToNextWin(WindowName.RewardWin);
        }
        else
        {
            ShowGetObjectWin();
        }

        if(GlobalData.SelectedLevel == 0 && !PlayerTutorialData.HasFinishedTutorial())
        {
            FlurryManager.TutorialPass(1004);
        }
        else if (GlobalData.SelectedLevel == 1)
        {
            FlurryManager.TutorialPass(1009);
        }
	}

	public void ShowGetObjectWin()
	{
		if(dropItem1 == -1)
			return;
		
		// Slot 0 always holds the coins; with one drop the arrays hold 2 entries, with both drops
		// 3.
		int itemNum = 1;
		if(dropItem2 != -1)
		{
			itemNum = 3;
		}
		else if(dropItem1 != -1)
		{
			itemNum = 2;
		}
		
		GetObjectWin.getSpriteNum = new int[itemNum];
		GetObjectWin.getSpriteName = new string[itemNum];
		GetObjectWin.getSpriteName[0] = "CoinReward";
		GetObjectWin.getSpriteNum[0]  = coinNum;
		
		if(dropItem1 != -1)
		{
			GetObjectWin.getSpriteName[1] = GameData.GetDropSpriteName(dropItem1);
			GetObjectWin.getSpriteNum[1]  = 1;
		}
		
		if(dropItem2 != -1)
		{
			GetObjectWin.getSpriteName[2] = GameData.GetDropSpriteName(dropItem2);
			GetObjectWin.getSpriteNum[2] = 1;
		}

		UIManager.Instance.JumpToNextWin(WindowName.GetObjectWin);
	}
}
