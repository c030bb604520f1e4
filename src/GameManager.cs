/*
 * Runs one race from scene start to the result screen. Awake keeps the screen awake, and Start
 * reads the laps and game type, then sends Ready to every car 0.05 s later. Levels 0 and 1 open a
 * tutorial dialog, and other levels go straight to GamePrepare. GamePrepare builds the game UI and
 * runs ReadyGo, which shows optional intro dialogs, counts down, sends Go and offers start props.
 * Pausing throughout means setting Time.timeScale to 0, and Knockout games drop the last car on a
 * timer through CarsManager.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	
	public static GameManager Instance { get; private set; }
	public int TotalLaps { get; private set; }
	/// <summary>
	/// Time.time at the green light; GetRacingTime and RecordResult(int) measure from it.
	/// </summary>
	private float racingStartTime;
	/// <summary>
	/// The next free index in playerRankID and playerFinishTime, filled in finish order, so more
	/// than six RecordResult(int) calls overflow.
	/// </summary>
	private int nextFinishedPlayerRank;
	public bool startRacing, finishRacing;
	public GameType gameType { get; private set; }
	public  RewardCalcManager rewardCalc;
	private int [] playerRankID = new int[6];
	private float [] playerFinishTime = new float[6];

	/// <summary>
	/// Indexed by rank minus one.
	/// </summary>
	private RacingResultData [] result = new RacingResultData[6];
	private GameUIWin gameUI;
	private float nextKnockoutTime;
	
	private void Awake() {
		if(Instance == null)
		{
			Instance = this;
		}
		else
		{
			Debug.LogError("Too many GameManager!");
		}
		
		// Restored in OnDisable.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		rewardCalc = new RewardCalcManager();
		FlurryManager.PlayLevel (GlobalData.SelectedLevel);
	}
	
	private void Start() {
		// On Low quality, unused assets are freed and garbage collected before race setup.
		if(QualityManager.CurrentQuality == Quality.Low)
		{
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		InitData();

		AudioManager.Instance.LevelLoaded();
		Invoke("CarReady", 0.05f);
		MyDebug.Log("GameManager: Start()");

		// These levels skip GamePrepare here; TutorialGo runs it for them later.
		if(GlobalData.SelectedLevel == 0)
		{
			GlobalData.tutorialType = TutorialType.Move;
			TutorialData.InitData();
			UIManager.Instance.ShowDialog();
			GlobalData.IsInTutorial = true;
		}
		else if(GlobalData.SelectedLevel == 1)
		{
			GlobalData.tutorialType = TutorialType.StartProp;
			TutorialData.InitData();
			UIManager.Instance.ShowDialog();
			GlobalData.IsInTutorial = true;
		}
		else
		{
			GamePrepare();
			GlobalData.IsInTutorial = false;
		}
	}

	#region Tuto
	
	public bool IsBossLv()
	{
		int lv = GlobalData.SelectedLevel;
		// Every twelfth level, starting at 11.
		return lv == 11 || lv == 23 || lv == 35 || lv == 47 || lv == 59;
	}
	
	public void TutorialGo()
	{
		GamePrepare();
		// Invoke runs on scaled time, so the dialog comes after 6 s of running game.
		if(GlobalData.SelectedLevel == 0)
			Invoke("CallDialog",6);
	}
	
	public void CallDialog()
	{
		MyDebug.Log("CallDialog");
		UIManager.Instance.ShowDialog();
		Time.timeScale = 0;
	}
	
	public void DialogOver()
	{
		Time.timeScale = 1;
		GlobalData.IsInTutorial = false;
	}
	#endregion
	
	
	public void InitData() {
		TotalLaps = Singleton<GameData>.Instance.GetLaps();
		gameType = Singleton<GameData>.Instance.GetGameType();
		GlobalData.gameType = gameType;
	}
	
	public void InitUI() {
		UIManager.Instance.JumpToNextWin(WindowName.GameUI);

		gameUI = UIManager.Instance.GetWindow( WindowName.GameUI ) as GameUIWin;
		gameUI.InitData();
	}
	
	public void ShowMessage(string msg, float time = 3)
	{
		gameUI.gameInfo.ShowGameInfo(msg, time);
	}
	
	public void ShowCoin(int coinNum)
	{
		gameUI.SetCoins(coinNum);
	}
	
	public void ShowUserAttackMessage(PropType prop, GameObject[] to)
	{
		// An empty target list shows nothing.
		if(to.Length < 1) return;
		CharacterName[] names = new CharacterName[to.Length];
		for(int i = 0 ; i < names.Length ; ++i)
		{
			names[i] = to[i].GetComponent<CarTools>().characterName;
		}
		gameUI.showPropAttack.ShowUserAttackMessage(prop, names);
	}
	
	public void ShowUnderAttackMessage(GameObject go, PropType prop)
	{
		CharacterName name = go.GetComponent<CarTools>().characterName;
		gameUI.showPropAttack.ShowUnderAttackMessage(name, prop);
	}

	public void BoomrangMessage(PropType prop)
	{
		MyDebug.Assert(prop == PropType.Mine || prop == PropType.banana);

		gameUI.showPropAttack.BoomrangMessage(prop);
	}

	public void HideMessage()
	{
		gameUI.gameInfo.HideGameInfo();
	}
	
	#region Racing
	public float GetRacingTime() {
		return Time.time - racingStartTime;
	}

	public void OnApplicationPause()
	{
		// Skipped once the race is finished or before InitUI has built the UI.
		if(!finishRacing && gameUI)
		{
			gameUI.Pause();
		}
	}
	
	public void OnDisable()
	{
		// Important
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
	#endregion
	
	#region Game Prepare
	private void GamePrepare() {
		InitUI();
		StartCoroutine(ReadyGo());
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so after an intro start method sets timeScale to 0, the
	/// next wait and the countdown resume only when timeScale is raised again.
	/// </summary>
	IEnumerator ReadyGo() {
		yield return new WaitForSeconds(1);

		if(IsBossLv())
		{
			BossLvStart();
			yield return new WaitForSeconds(0.3f);
		}
		else if(CheckCoinLevel())
		{
			CoinLvStart();
			yield return new WaitForSeconds(0.3f);
			PlayerData.ShowCoinTut();
		}
		else if(CheckKnockoutLevel())
		{
			KnockoutLvStart();
			yield return new WaitForSeconds(0.3f);
			PlayerData.ShowKnockoutTut();
		}

		gameUI.ShowTrafficLight();
		// Three ticks one second apart: Traffic1 on the first two and Traffic2 on the third.
		for (int i = 1; i <= 3; ++i) {
			yield return new WaitForSeconds(1);
			gameUI.ShowCountDown(i);
			if( i == 3 )
			{
				AudioManager.Instance.Traffic2();
			}
			else
			{				
				AudioManager.Instance.Traffic1();
			}
			
		}
		
		// The start time is taken just before Go, so racing time counts from the green light.
		racingStartTime = Time.time;
		startRacing = true;
		Go();
		
		yield return new WaitForSeconds(0.5f);
		gameUI.HideTrafficLight();

		// Level 1 shows its dialog and later levels show start props; both pause.
		// OnStartPropSelect resumes only outside level 1.
		if(GlobalData.SelectedLevel == 1)
		{
			UIManager.Instance.ShowDialog();
			Time.timeScale = 0;
		}
		else if(GlobalData.SelectedLevel > 1)
		{
			gameUI.ShowStartProps();
			Time.timeScale = 0;
		}
	}

	public void BossLvStart()
	{
		TutorialData.InitData();
		GlobalData.tutorialType = TutorialType.Boss;
		UIManager.Instance.ShowDialog();
		GlobalData.IsInTutorial = true;
		Time.timeScale = 0;
		MyDebug.Log("Boss Lv Start!!!");
	}
	
	public void CoinLvStart()
	{
		TutorialData.InitData();
		GlobalData.tutorialType = TutorialType.Coin;
		UIManager.Instance.ShowDialog();
		GlobalData.IsInTutorial = true;
		Time.timeScale = 0;
		MyDebug.Log("CoinLvStart Lv Start!!!");

	}
	
	public void KnockoutLvStart()
	{
		TutorialData.InitData();
		GlobalData.tutorialType = TutorialType.Knockout;
		UIManager.Instance.ShowDialog();
		GlobalData.IsInTutorial = true;
		Time.timeScale = 0;
		MyDebug.Log("KnockoutLvStart Lv Start!!!");
	}
	
	public bool CheckCoinLevel()
	{
		// True only in a Coin game whose tutorial has not been shown yet; CheckKnockoutLevel does
		// the same for Knockout.
		if(Singleton<GameData>.Instance.GetGameType() != GameType.Coin)
			return false;
		if(PlayerData.HasShowCoinTut())
			return false;
		return true;
	}
	
	public bool CheckKnockoutLevel()
	{
		if(Singleton<GameData>.Instance.GetGameType() != GameType.Knockout)
			return false;
		if(PlayerData.HasShowKnockoutTut())
			return false;
		return true;
	}

	public void OnStartPropSelect()
	{
		MyDebug.Log("GameManager: OnStartPropSelect()");
		if(GlobalData.SelectedLevel != 1)
		{
			gameUI.HideStartProps();
			Time.timeScale = 1;
		}
	}
	
	#endregion
	
	#region Game Controller
	public void CarReady() {
		MessageSystem.Instance.MessageToAllCars(CarMessageType.Ready);
	}
	
	public void Go() {
		MessageSystem.Instance.MessageToAllCars(CarMessageType.Go);
		if(gameType == GameType.Knockout)
		{
			// If Go comes at t = 100, the first knockout is due at 130, and polling runs every 0.1
			// s from 115.
			nextKnockoutTime = Time.time + 30;
			InvokeRepeating("KnockOutUpdate",15,0.1f);
		}
	}
	
	private void KnockOutUpdate()
	{
		// The countdown shows only in the last 10 s: at t = 121.5, 8.5 s remain and 8 is shown.
		if(Time.time < nextKnockoutTime && nextKnockoutTime - Time.time < 10
		   && gameUI.gameInfo)
		{
			gameUI.gameInfo.ShowKnockOutTime((int)(nextKnockoutTime - Time.time));
		}
		else
		{
			gameUI.gameInfo.HideKnockOutTime();
			if(Time.time > nextKnockoutTime)
			{
				// The next knockout is due 15 s after the scheduled time, not after the present
				// moment.
				nextKnockoutTime += 15;
				GameObject go;
				bool knockoutFinished = CarsManager.Instance.GetRidLastCar(out go);
				MyDebug.Assert(go);

				if(go)
				{
					string knockoutMessage = null;
					// The player gets a fixed text; an AI car gets its character name in lower
					// case.
					if(go.GetComponent<CarController>().isUserControl)
					{
						knockoutMessage = "you has been knocked out!";
					}
					else
					{
						knockoutMessage = go.GetComponent<CarTools>().characterName.ToString().ToLower() + " has been knocked out!";
					}
					ShowMessage(knockoutMessage, 3);
				}
				
				// Polling stops once GetRidLastCar reports a single car left.
				if(knockoutFinished)
				{

					MyDebug.Log("[KnockOut] stop!");
					CancelInvoke("KnockOutUpdate");
				}
			}
		}
	}
	
	public void FinishedGame() {
		// One-shot: later calls return early, and OnApplicationPause stops pausing.
		if(finishRacing) return;
		finishRacing = true;


		MyDebug.Log("[Finish Game]");
		ShowResult();
	}

	public void ShowResult() {
		UIManager.Instance.JumpToNextWin(WindowName.RecordWin);
	}


	public bool IsFinished(int rd)
	{
		// Knockout races never finish by laps.
		if(gameType != GameType.Knockout)
		{
			if(TotalLaps == rd)
			{
				return true;
			}
			else if(rd > TotalLaps )
			{
				Debug.LogError("round > " + TotalLaps);
				return true;
			}
		}
		return false;
	}
	
	public void CheckFinalLap(int rd)
	{
		if(gameType == GameType.Knockout) return;
		
		// With TotalLaps 3, the message shows when rd reaches 2.
		if(rd == TotalLaps - 1)
		{
			ShowMessage("final lap!",3);
		}
	}
	
	public void RecordResult(int id) {
		playerRankID[nextFinishedPlayerRank] = id;
		playerFinishTime[nextFinishedPlayerRank] = Time.time - racingStartTime;
		nextFinishedPlayerRank++;
	}

	public void RecordResult(RacingResultData resultData) {
		// rank must be 1 to 6.
		int index = resultData.rank - 1;
		result[index] = resultData;
	}

	public RacingResultData[] GetRecord() {
		// Returns the array itself; slots for ranks never recorded stay null.
		return result;
	}

	public void Pause() {
		// Blurs unless on Low quality; timeScale 0 freezes everything on scaled time.
		if(QualityManager.CurrentQuality != Quality.Low)
			Camera.mainCamera.GetComponent<FastBlur>().enabled = true;
		Time.timeScale = 0f;
	}

	public void Resume() {
		if(QualityManager.CurrentQuality != Quality.Low)
			Camera.mainCamera.GetComponent<FastBlur>().enabled = false;
		Time.timeScale = 1f;
	}

	public void Restart() {
		// Resume comes first because Time.timeScale keeps its value across scene loads.
		Resume();
		Application.LoadLevel(Application.loadedLevel);
	}

	public void Exit() {
		Resume();
		SceneManager.MoveToUI(WindowName.SelectLevelWin);
	}
	#endregion
}

public class RacingResultData
{
	public string characterName;
	public string carName;
	public float time;
	public int rank;
	public bool isUser;
	public int ext;

	public override string ToString ()
	{
		return characterName + " " + carName + " " + rank + " " + time;
	}
}
