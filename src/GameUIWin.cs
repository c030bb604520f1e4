/*
 * Runs the in-race HUD. InitData sets up the lap, time, rank or coin display for the game type.
 * From Start, UpdateUI runs every 0.13 seconds: it waits for the race to start, then refreshes
 * time, lap, prop, rank and player count until the race finishes. The other public methods
 * register input handlers on the steer, brake, prop and skill buttons, and show or hide overlays
 * such as start props, ink, the traffic light and a tutorial arrow. isShowStartProp is static, so
 * its value is shared by all instances and also gates Escape.
 */
using UnityEngine;
using System.Text;

public class GameUIWin : WindowBase{
    
    public GameObject RightBrake;
    public GameObject rightSteerZone;
    public GameObject leftSteerZone;
	public GameObject skill;
	public UISprite skillIcon;
	public GameObject prop;
    public UILabel lapGap;
	public UILabel coinsGet;
	public UISprite coins;
	public UILabel totalLaps;
	public UILabel currentLaps;
	public UILabel players;
	public UILabel time;
	public UILabel rankTailer;
	public UISprite rank;
    public Rank rk;
    public UISprite propIcon;
	public UILabel propNumLable;
	public TrafficLight trafficLight;
	public StartProps startProps;

	public GameMessageShow gameInfo;	
	public UIShowPropAttack showPropAttack;
    /// <summary>
    /// The last rank drawn, so SetRank runs only when the rank changes.
    /// </summary>
    private int currentRank;
    private GameObject inkBg;
    private PropType propType;
    private int propNum;
    private bool hasStartGame;
    public UIPanel panel;
    public UISprite arrow; 
    /// <summary>
    /// Indexed directly by rank, so index 0 is a blank placeholder and ranks 1 to 6 are covered.
    /// </summary>
    private string[] rankStr = new string[]{"","No1", "No2", "No3", "No4", "No5", "No6"};
    private string[] rankTailerStr = new string[]{"", "ST", "ND", "RD", "TH", "TH", "TH"};

	/// <summary>
	/// Reused for each time string instead of building a new string per tick.
	/// </summary>
	StringBuilder timeSB = new StringBuilder(32);
	
	void Start()
    {
		// A zero delay runs the first tick at once.
		InvokeRepeating("UpdateUI",0,0.13f);
        RegisterSkillListener(HasUseSkill);
	}
	
	void OnEnable()
	{
		// Steer zones are hidden for the Acceleration control type and shown otherwise, each time
		// the window is enabled.
		if (PlayerData.controlType == ControlType.Acceleration)
		{
			DisableSteer();
		}
		else
		{
			EnableSteer();
		}
    }

    void UpdateUI()
    {
        // The tick that first sees startRacing as true still returns, so updates begin on the next
        // tick.
        if (!hasStartGame)
        {
            hasStartGame = GameManager.Instance.startRacing;
            return;
        }
        float t = GameManager.Instance.GetRacingTime();
        timeSB.Length = 0;
        // For example, t = 75.5 gives 1 minute and 15.5 seconds, shown as 01:15.50.
        timeSB.AppendFormat("{0:00}:{1:00.00}", (int)t / 60, t % 60);
        time.text = timeSB.ToString();

        // The time is written once more before the repeat stops, so the final time stays on
        // screen.
        if (GameManager.Instance.finishRacing)
        {
            CancelInvoke("UpdateUI");
            return;
        }
		if(GlobalData.gameType != GameType.Knockout)
		{
			int curLap = CarsManager.Instance.GetPlayerLap();
			
			// The lap from CarsManager counts from zero, so 1 is added for display.
			currentLaps.text = (curLap+1).ToString();
		}
		SetProp();

		//是计时赛时，则不用显示其他的信息
		if (GlobalData.gameType == GameType.Timing)
			return;

		int playerRank =CarsManager.Instance.GetPlayerRank();

		// A rank of -1 is ignored, so the last valid rank stays on screen.
		if (playerRank != currentRank && playerRank != -1)
		{
			currentRank = playerRank;
			SetRank(currentRank);
		}

        players.text = CarsManager.Instance.carsNumber.ToString();
    }

	public void ShowStartProps()
	{
        startProps.gameObject.SetActiveRecursively(true);
		startProps.Show();
        isShowStartProp = true;
	}

	public void HideStartProps()
	{
        startProps.gameObject.SetActiveRecursively(false);
        isShowStartProp = false;
	}

	public void SetSkill(){
		CharacterName ch = PlayerData.character;

		PropType type = Singleton<GameData>.Instance.GetCharacterProp(ch);

		skillIcon.spriteName = GameData.GetPropSpriteName(type);
	}

	/// <summary>
	/// Toggles the icon only when the held prop type changes: hidden for NULL, and shown and given
	/// the new sprite otherwise.
	/// </summary>
	public void SetProp(){

        PropType tempType;

        CarsManager.Instance.GetPlayerPropData(out tempType, out propNum);

        if(propType != tempType){
            if(tempType == PropType.NULL){
                propIcon.enabled = false;
            }
            if(propType == PropType.NULL){
                propIcon.enabled = true;
            }

            if (tempType != PropType.NULL)
            {
                propIcon.spriteName = GameData.GetPropSpriteName(tempType);
            }

            propType = tempType;
        }

        // Only a stacked speed-up item shows a count; 3 shows X3 and any other count above 1 shows
        // X2.
        if (tempType == PropType.SpeedUpItem && propNum > 1)
        {
            propNumLable.enabled = true;
            propNumLable.text = (propNum == 3) ? "X3" : "X2";

        }
        else
        {
            propNumLable.enabled = false;
        }
	}

    /// <summary>
    /// Knockout hides the lap labels, and Coin mode hides the rank and shows a coin counter
    /// starting at zero. Every other mode starts the player at last place, equal to the number of
    /// cars.
    /// </summary>
    public void InitData()
    {
		if(GlobalData.gameType == GameType.Knockout)
		{
			totalLaps.enabled = false;
			currentLaps.enabled = false;
            lapGap.enabled = false;
		}
		else
		{
			totalLaps.text = Singleton<GameData>.Instance.GetLaps().ToString();
			currentLaps.text = "1";
		}
		time.text = "00:00.00";
		if(GlobalData.gameType == GameType.Coin)
		{
            rk.Hide();
			rank.gameObject.SetActiveRecursively(false);
			coinsGet.enabled = true;
			coins.enabled = true;
			SetCoins(0);
		}
		else
		{
			int carNum = Singleton<GameData>.Instance.GetCarNums();
			players.text = carNum.ToString();
            currentRank = carNum;
			SetRank(currentRank);
		}

		SetProp();
		
		SetSkill();
    }

    public void SetRank(int rk)
    {
        rank.spriteName = rankStr[rk];
        rankTailer.text = rankTailerStr[rk];
    }

    /// <summary>
    /// Created from Resources the first time, and re-activated afterwards while the object still
    /// exists.
    /// </summary>
    public void ShowInk()
    {
        if (inkBg == null)
        {
            GameObject original = Resources.Load("UI/Ink") as GameObject;
            inkBg = NGUITools.AddChild(this.gameObject, original);
        }
        else
        {
            inkBg.SetActiveRecursively(true);
        }
    }

    public void HideInk()
    {
        if (inkBg != null)
        {
            inkBg.SetActiveRecursively(false);
            Destroy(inkBg);
        }
    }

    /// <summary>
    /// Registered on the skill button in Start. Before the race starts, a click does nothing; after
    /// that, the first click disables the button, hides the icon and clears every onClick handler
    /// on it.
    /// </summary>
    public void HasUseSkill(GameObject go)
    {
        if(!GameManager.Instance.startRacing){
            return;
        }
        skill.GetComponent<UIButton>().enabled = false;
        skillIcon.enabled = false;
        UIEventListener.Get(skill).onClick = null;
    }

	public void DisableSteer()
	{
		rightSteerZone.active = false;
		leftSteerZone.active = false;
	}
	
	public void EnableSteer()
	{
		rightSteerZone.active = true;
		leftSteerZone.active = true;
	}

    /// <summary>
    /// Each Register method adds to the NGUI listener's delegate, and the matching UnRegister
    /// removes the same delegate.
    /// </summary>
    public void RegisterBrakeListener(UIEventListener.BoolDelegate m)
    {
        UIEventListener.Get(RightBrake).onPress += m;
    }

    public void UnRegisterBrakeListener(UIEventListener.BoolDelegate m)
    {
        UIEventListener.Get(RightBrake).onPress -= m;
    }

    public void RegisterRightSteerListener(UIEventListener.BoolDelegate m)
    {
        UIEventListener.Get(rightSteerZone).onPress += m;
    }

    public void UnRegisterRightSteerListener(UIEventListener.BoolDelegate m)
    {
        UIEventListener.Get(rightSteerZone).onPress -= m;
    }

    public void RegisterLeftSteerListener(UIEventListener.BoolDelegate m)
    {
        UIEventListener.Get(leftSteerZone).onPress += m;
    }

    public void UnRegisterLeftSteerListener(UIEventListener.BoolDelegate m)
    {
        UIEventListener.Get(leftSteerZone).onPress -= m;
    }

    public void RegisterPropListener(UIEventListener.VoidDelegate m)
    {
        UIEventListener.Get(prop).onClick += m;
    }

	public void RegisterSkillListener(UIEventListener.VoidDelegate m)
    {
        UIEventListener.Get(skill).onClick += m;
    }

    /// <summary>
    /// Does nothing during a tutorial, on level 0 before the tutorial is finished, before the race
    /// starts or after it ends; otherwise it pauses the game and opens the Pause window.
    /// </summary>
    public void Pause()
    {
        if (GlobalData.IsInTutorial)
        {
			return;
		}
		if (GlobalData.SelectedLevel == 0 && !PlayerTutorialData.HasFinishedTutorial())
        {
			return;
		}
        if (!GameManager.Instance.startRacing)
        {
            return;
        }
        if (GameManager.Instance.finishRacing)
        {
            return;
        }
        MyDebug.Log("[Event] pause");
        GameManager.Instance.Pause();
        UIManager.Instance.JumpToNextWin(WindowName.Pause);

    }

    public override void OnEscape()
    {
        // Escape is ignored while start props are up.
        if(isShowStartProp)
        {
            return;
        }
        Pause();
        
    }
	
	public override void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public override void Show()
	{
		gameObject.SetActiveRecursively(true);
		
		// Timing races hide the rank sprite.
		switch(GlobalData.gameType)
		{
		case GameType.Racing:
			break;
		case GameType.Timing:
			rank.gameObject.SetActiveRecursively(false);
			break;
		}
		// Restores the start props state that the static flag keeps across Show calls.
		if(isShowStartProp)
		{
			ShowStartProps();
		}
		else
		{
			HideStartProps();
		}
	}

    public void ShowTrafficLight()
    {
        trafficLight.Show();
    }

    public void ShowCountDown(int t)
    {
        trafficLight.SetLights(t);
    }

    public void HideTrafficLight()
    {
        // Removes the traffic light by destroying its game object rather than hiding it.
        Destroy(trafficLight.gameObject);
    }

    public void Refresh()
    {
        MyDebug.Log("Refresh");
		if(startProps.gameObject){
			startProps.Show();
		}
    }

    public void SetCoins(int coins){
        // Pads to three digits; for example, 7 shows as 007.
        coinsGet.text = string.Format("{0:000}", coins);
    }

    static bool isShowStartProp = false;

    public void ShowArrow() {
        arrow.enabled = true;
        panel.enabled = true;
		// Besides enabling them, puts both the panel and the arrow on the tutorial layer.
		panel.gameObject.layer = LayerMask.NameToLayer(LayerName.TutorialLayer);
		arrow.gameObject.layer = LayerMask.NameToLayer(LayerName.TutorialLayer);
    }

    public void HideArrow() {
        arrow.enabled = false;
        panel.enabled = false;
		// Disables the arrow and the panel and deactivates the panel's game object.
		panel.gameObject.SetActiveRecursively(false);
    }
}
