/*
 * Reward screen. Awake reads what GameManager's reward calculator produced and credits coins and
 * drops to PlayerData at once, so the display code only shows them. Show loads a star particle
 * effect on non-low quality, and ShowRewardWin then fills rank, level, stars and rewards. Stars
 * animate one by one only before Start has run; later shows draw them statically. A double-coin
 * purchase made while the window is open pays the coins a second time on the next show.
 */
using UnityEngine;
using System.Collections;

public class RewardWin : WindowBase
{
	public RankRecord[] ranks;
	public GameObject[] yellowStars;
	public GameObject[] blueStars;

    public GameObject reward1;
    public GameObject reward2;
    public GameObject reward3;
    public UILabel reward1Num;
    public UISprite reward2Icon;
    public UISprite reward3Icon;

	public UILabel titleLable;
	public UITexture miniScene;
	
	public UILabel playerRank;
	public GameObject doubleBt;

	private int dropItem1 = -1;
	private int dropItem2 = -1;
	private int coinNum   = 0;
    /// <summary>
    /// Purchase state captured in Awake and compared at each show to detect a purchase made
    /// afterwards.
    /// </summary>
    private bool hasBuyDouble;
	
	/// <summary>
	/// Indexed by rank minus 1, so GlobalData.rank must be 1 to 6.
	/// </summary>
	string[] rkString = new string[]{
		"1st", 
		"2nd", 
		"3rd",
		"4th",
		"5th",
		"6th"
	};

    public void Awake()
    {
        dropItem1 = GameManager.Instance.rewardCalc.dropItem1;
        dropItem2 = GameManager.Instance.rewardCalc.dropItem2;
        coinNum = GameManager.Instance.rewardCalc.coinNum;

        hasBuyDouble = PlayerData.HasBuyDouble;
		PlayerData.Coin += coinNum;
        
        if(dropItem1 != -1)
            PlayerData.AddDrop(dropItem1, 1);
        if(dropItem2 != -1)
            PlayerData.AddDrop(dropItem2, 1);
    }

    /// <summary>
    /// False until Start runs, which separates the first, animated show from later ones.
    /// </summary>
    bool hasStart = false;
    void Start()
    {
        hasStart = true;
    }
	
	/// <summary>
	/// World positions of the particle burst for stars 0, 1 and 2.
	/// </summary>
	Vector3[] starBoomPositions = new Vector3[]{
			new Vector3(0, 0.68f, -1),
			new Vector3(-0.31f, 0.6f, -1),
			new Vector3(0.31f, 0.6f, -1)
	};

	GameObject starBoom;
	public override void Hide ()
	{
		UIManager.Instance.HideWindow(WindowName.Head);
		gameObject.SetActiveRecursively(false);
	}

	public override void Show ()
	{
        if (QualityManager.CurrentQuality != Quality.Low && starBoom == null)
        {
            Object obj = Resources.Load("UI/StarBoom");
            // If the effect asset cannot be loaded, Show returns and the window is not shown.
            if (obj == null)
                return;

            starBoom = Instantiate(obj) as GameObject;
            starBoom.active = false;
        }

        ShowRewardWin();
	}

    public void ShowRewardWin()
    {
        UIManager.Instance.ShowWindow(WindowName.Head);
        gameObject.SetActiveRecursively(true);

        if (PlayerData.HasBuyDouble)
        {
            // The Double button is hidden once bought.
            doubleBt.SetActiveRecursively(false);
        }

        playerRank.text = rkString[GlobalData.rank - 1];
        SetLevelInfo();
        ShowStar(GlobalData.starNum);

        // Double bought while this window was open: the extra coins are paid once and the shown
        // amount is doubled.
        if(PlayerData.HasBuyDouble && !hasBuyDouble)
        {
            PlayerData.Coin += coinNum;
            coinNum *= 2;
            hasBuyDouble = true;
        }

        ShowReward();
    }
	
	public override void OnEscape ()
	{

	}

    public void ShowReward()
    {
        if (coinNum == 0)
        {
            reward1.SetActiveRecursively(false);
        }
        else
        {
            reward1Num.text = "X" + coinNum;
            if(PlayerData.HasBuyDouble)
            {
                reward1Num.color = new Color(1, 1, 0);
            }
        }

        if (dropItem1 == -1)
        {
            reward2.SetActiveRecursively(false);
        }
        else
        {
            reward2Icon.spriteName = GameData.GetDropSpriteName(dropItem1);
        }

        if (dropItem2 == -1)
        {
            reward3.SetActiveRecursively(false);
        }
        else
        {
            reward3Icon.spriteName = GameData.GetDropSpriteName(dropItem2);
        }
    }
	
	public void SetLevelInfo()
	{
		int level = GlobalData.SelectedLevel;
		
		int gId = level / 6 + 1;
		int lId = level % 6 + 1;
		titleLable.text = gId + "-" + lId;
		
		miniScene.mainTexture = Singleton<GameData>.Instance.GetSceneTexture(GlobalData.SelectedLevel);
	}
	
	/// <summary>
	/// Sets the final stars without animation: yellow marks earned positions and blue unearned
	/// ones, so each count switches off the other colour at each position.
	/// </summary>
	void ShowStarStatic(int starNum)
	{
		switch (starNum) 
		{
			case 0:
				for(int i=0; i<yellowStars.Length; i++)
					yellowStars[i].active = false;
				break;
			case 1:
				yellowStars[1].active = false;
				yellowStars[2].active = false;
				blueStars[0].active = false;
				break;
			case 2:
				blueStars[0].active = false;
				blueStars[1].active = false;
				yellowStars[2].active = false;
				break;
			case 3:	
				for(int i=0; i<blueStars.Length; i++)
					blueStars[i].active = false;
				break;
		}	
	}

	void ShowStar(int starNum)
	{
        // Coin races show no stars; the ad appears only on the first show.
        if (GameManager.Instance.gameType == GameType.Coin)
        {
            for (int i = 0; i < yellowStars.Length; i++)
                yellowStars[i].active = false;

            for (int i = 0; i < blueStars.Length; i++)
                blueStars[i].active = false;

            if (!hasStart)
                ShowAd();

            return;
        }

        if (hasStart)
        {
            ShowStarStatic(starNum);
            return;
        }

        // With no stars, only the yellow ones are hidden and the blue ones stay.
        if (starNum == 0)
        {
            for (int i = 0; i < yellowStars.Length; i++)
                yellowStars[i].active = false;
            
            ShowAd();

            return;
        }

        
		// Every star is cleared so the coroutine can switch them on in order.
		for(int i=0; i<yellowStars.Length; i++)
            yellowStars[i].active = false;
        for (int i = 0; i < blueStars.Length; i++)
            blueStars[i].active = false;

        StartCoroutine("ShowStartIE");
	}
	
    IEnumerator ShowStartIE()
    {
        // Reads GlobalData.starNum, the same value ShowRewardWin passes to ShowStar.
        int starNum = GlobalData.starNum;

        yellowStars[0].active = true;
        ShowAd();
        // Each star appears, then 0.12 s later bursts and plays a sound, then waits 0.25 s; three
        // stars take 3 × 0.37 s plus a final 0.1 s, about 1.21 s.
        yield return new WaitForSeconds(0.12f);

        SetStarBoom(0);
        AudioManager.Instance.PlayGetStar();
        yield return new WaitForSeconds(0.25f);

        for (int i = 1; i < starNum; i++)
        {
            yellowStars[i].active = true;
            yield return new WaitForSeconds(0.12f);

            SetStarBoom(i);
            AudioManager.Instance.PlayGetStar();
            yield return new WaitForSeconds(0.25f);
        }

        yield return new WaitForSeconds(0.1f);

        // The rest of the three positions get blue stars, so 2 stars leaves position 2 blue.
        for (int i = starNum; i < 3; i++)
        {
            blueStars[i].active = true;
        }

        yield break;
    }

    void ShowAd()
    {
        // Ads show only for levels after 0 and 1.
        if (GlobalData.SelectedLevel > 1)
        {
            AndroidController.showFullScreenSmall();
        }
    }
	
	void SetStarBoom(int pos)
	{
		// Does nothing when no effect was loaded, as on low quality.
		if(starBoom == null)
			return;
		
		starBoom.transform.position = starBoomPositions[pos];
		starBoom.gameObject.active = true;
		starBoom.GetComponent<ParticleSystem>().Play();
	}

    public void Double()
    {
        UIManager.Instance.ShowPopup1(WindowName.BuyDouble);
    }

    public void Retry()
    {
        // Retry restarts and costs one energy; with no energy the buy popup opens instead, and the
        // tracking calls below run either way.
        if (EnergyManager.GetEnergy() > 0)
        {
            GameManager.Instance.Restart();
            EnergyManager.CostOneEnergy();
            Hide();
        }
        else
        {
            UIManager.Instance.ShowPopup1(WindowName.BuyEnergy);
        }

        if(!PlayerTutorialData.HasFinishedTutorial())
        {
            FlurryManager.TutorialPass(1006);
        }

        FlurryManager.GameFinishRetry(GlobalData.SelectedLevel);
    }
	
	public void Next()
	{
        if (GlobalData.SelectedLevel == 1)
        {
            FlurryManager.TutorialPass(10010);
        }
        GameManager.Instance.Resume();

        // Players still in the tutorial go straight to level 1, others return to level selection.
        if (PlayerTutorialData.HasFinishedTutorial())
        {
            SceneManager.MoveToUI(WindowName.SelectLevelWin);
        }
        else
        {
            GlobalData.SelectedLevel = 1;
            SceneManager.MoveToGameScene(Singleton<GameData>.Instance.GetLevelScene(GlobalData.SelectedLevel));
            FlurryManager.TutorialPass(1005);
        }
	}
	
    /// <summary>
    /// Redraws the window by running Show again.
    /// </summary>
    void Refresh()
    {
        Show();
    }
}
