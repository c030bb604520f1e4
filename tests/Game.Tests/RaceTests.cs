/*
 * Drives whole races through the Fresh harness, which advances game time with "wait", clicks
 * objects by name and feeds tilt, then checks what GameManager, CarsManager, PlayerData and the
 * reward windows hold. Race enters a level past its intro dialog and start-prop picker, Until
 * polls a condition in fixed steps, and ToReward walks the result table, the optional drop popup
 * and RewardWin. Some tests rewrite car state (waypoint, lap, distance) to force a ranking before
 * asking the managers.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The race flow: GameStart, countdown, input, laps, each game type to RewardWin, pause, the tutorial; then its rules.
public class RaceTests {
	static CarTools Me { get { return CarsManager.Instance.GetUserCar().GetComponent<CarTools>(); } }
	static CarTools Car(int i) { return CarsManager.Instance.GetCarByIdx(i).GetComponent<CarTools>(); }
	/// <summary>
	/// First throws when no record is the user's, so Mine is read only after the user's result is
	/// recorded.
	/// </summary>
	static RacingResultData Mine { get { return GameManager.Instance.GetRecord().First(r => r != null && r.isUser); } }
	/// <summary>
	/// GameObject.Find sees only active objects, so a hidden label makes this throw.
	/// </summary>
	static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
	static T Win<T>(WindowName name) where T : WindowBase { return (T)UIManager.Instance.GetWindow(name); }

	// The level's race after PlayWin, seeded after GameData's clock seed; the intro dialog, then the start-prop picker skipped.
	static void Race(int level, string line = null, ControlType control = ControlType.Acceleration) {
		Fresh.Race(level, 2, control);
		// At 1.6 s a level with an intro line has paused on its dialog, which must be dismissed
		// before the race clock moves on.
		Fresh.Do("wait 1.6");
		if (line != null) {
			Assert.Equal(0, Time.timeScale);
			Assert.Equal(line, Text("Content"));
			Fresh.Do("click DialogContinue");
		}
		// The start-prop picker pauses again; Continue skips it, and the tilt goes in the same
		// call so steering is held from the start.
		Fresh.Do("wait 4");
		Assert.Equal(0, Time.timeScale);
		Fresh.Do("click Continue", "tilt -0.25");
	}

	static void Until(Func<bool> done, float seconds = 120, float step = 0.5f) {
		// The counter adds step per wait instead of reading the game clock, so the default allows
		// 240 half-second waits; Invariant keeps "wait 0.5" from becoming "wait 0,5" under a comma
		// culture.
		for (float t = 0; t < seconds && !done(); t += step) Fresh.Do(FormattableString.Invariant($"wait {step}"));
		Assert.True(done());
	}

	// On to the table: stars and best time stored as shown; then GetObjectWin and RewardWin pay what they show.
	static void ToReward(int level, int starsBefore = 0) {
		Until(() => Fresh.Current == WindowName.RecordWin);
		Fresh.Do("wait 3.5");
		RacingResultData me = Mine;
		// Boss races give 3 stars for first and none otherwise; other types give 4 − rank, so rank
		// 1 → 3, 2 → 2, 3 → 1, 4 → 0.
		int stars = GlobalData.gameType == GameType.Boss ? (me.rank == 1 ? 3 : 0) : me.rank < 4 ? 4 - me.rank : 0;
		Assert.Equal(stars, GlobalData.starNum);
		// Coin levels show stars but store none; the total check holds only if the level had no
		// stars before, starsBefore being the stars held elsewhere.
		Assert.Equal(GlobalData.gameType == GameType.Coin ? 0 : stars, PlayerData.GetLevelStar(level));
		Assert.Equal(starsBefore + PlayerData.GetLevelStar(level), PlayerData.Stars);
		if (GlobalData.gameType != GameType.Knockout) {
			Assert.Equal(me.time, PlayerData.GetLevelBestTime(level));
			// Minutes and seconds with two decimals, e.g. 75.5 s → "01:15.50".
			Assert.Contains(string.Format("{0:00}:{1:00.00}", (int)(me.time / 60), me.time % 60), Text("BestTime"));
		}
		int coins = PlayerData.Coin;
		Fresh.Do("click Continue");
		RewardCalcManager calc = GameManager.Instance.rewardCalc;
		// A drop brings up GetObjectWin before RewardWin, with the coin count in its first slot;
		// without one, Continue leads straight to RewardWin.
		if (calc.dropItem1 != -1) {
			Assert.Equal("+" + calc.coinNum, Win<GetObjectWin>(WindowName.GetObjectWin).itemNum[0].text);
			Fresh.Do("click GetObjectOk");
		}
		Assert.Equal(WindowName.RewardWin, Fresh.Current);
		Assert.Equal(coins + calc.coinNum, PlayerData.Coin);
		Assert.Equal(PlayerData.Coin, AndroidController.GetCoin());
		Assert.Equal(PlayerData.Coin.ToString(), Win<HeadWin>(WindowName.Head).coinNum.text);
		// Each drop is expected once, which holds only if none of that item was owned before.
		foreach (int d in new[] { calc.dropItem1, calc.dropItem2 }.Where(d => d != -1))
			Assert.Equal(1, PlayerData.GetDropNum(d));
		if (calc.coinNum > 0) Assert.Equal("X" + calc.coinNum, Win<RewardWin>(WindowName.RewardWin).reward1Num.text);
	}

	[Fact]
	public void ARacingLevelFromGameStartEndsInTheStoredRewards() {
		Fresh.Start();
		PlayerData.controlType = ControlType.Acceleration;
		Fresh.Do("wait 4");
		PlayerPrefs.SetInt("PlayerTutorialState", (int)PlayerTutorialState.Finished);
		PlayerData.Stars = 10;
		// The 10 stars set here are passed to ToReward as starsBefore, so the stored total is
		// checked as 10 plus level 6's stars.
		Fresh.Do("click Play", "click Mission", "click LevelInfo(Clone)#7", "click GameStart");
		UnityEngine.Random.seed = 2;
		Fresh.Do("wait 6");
		Assert.True(GameManager.Instance.startRacing);
		Assert.False(Fresh.Shown("TrafficLight"));
		Fresh.Do("click Continue", "tilt -0.25", "wait 20");
		Assert.Equal("final lap!", Text("Info"));
		Assert.Equal("2", Text("CurrentLap"));
		ToReward(6, 10);
		Fresh.Do("click Next", "wait 3");
		Assert.Equal(WindowName.SelectLevelWin, Fresh.Current);
	}

	[Fact]
	public void KnockoutDropsTheLastCarAt30sThenEvery15sUntilOneIsLeft() {
		// The knockout tutorial line shows on this first entry and is then marked as shown.
		Race(3, TutorialData.GetKnockoutLine());
		Assert.True(PlayerData.HasShowKnockoutTut());
		Assert.False(GameManager.Instance.IsFinished(1));
		// The 0.1 s steps stop past 29.8 s, and the 0.14 s wait below leaves the clock just short
		// of the 30 s knockout.
		Until(() => GameManager.Instance.GetRacingTime() > 29.8f, 60, 0.1f);
		// The last car passes the one before it just before the knockout, and that one goes.
		Fresh.Do("wait 0.14");
		// The last car is moved onto the third car's waypoint with its target one further and the
		// same lap, so it ranks ahead and the former third is last when the knockout comes.
		CarTools passing = CarsManager.Instance.GetGameObjectByRank(4).GetComponent<CarTools>();
		CarTools last = CarsManager.Instance.GetGameObjectByRank(3).GetComponent<CarTools>();
		Vector3 at;
		WayPointsMgr.Instance.GetPosition(last.curIdx, out at);
		passing.transform.position = at;
		passing.curIdx = WayPointsMgr.Instance.NextIdx(last.curIdx);
		passing.round = last.round;
		Fresh.Do("wait 0.5");
		Assert.False(passing.finished);
		Assert.Equal(3, CarsManager.Instance.carsNumber);
		Assert.Equal(last.characterName.ToString().ToLower() + " has been knocked out!", Text("Info"));
		Until(() => Fresh.Current == WindowName.RecordWin);
		// With four cars and knockouts at 30, 45 and 60 s, the winner and the car dropped at 60 s
		// both end there: times round to 60, 60, 45, 30.
		Assert.Equal(new[] { 60.0, 60, 45, 30 }, GameManager.Instance.GetRecord().Take(4).Select(r => Math.Round(r.time)));
		ToReward(3);
	}

	[Fact]
	public void TimingIsAloneAlwaysFirstAndRewardWinPaysADoubleOnceAndRetries() {
		Race(4);
		EnergyManager.CostOneEnergy(); // as GameStart does, so the top bar's BuyEnergy opens its popup
		Assert.Equal(1, CarsManager.Instance.carsNumber);
		// A prop aimed at the cars ahead finds none, and is used up.
		PropsController props = Me.GetComponent<PropsController>();
		props.OnGetProp(PropType.ink, 1);
		Fresh.Do("click Prop");
		Assert.Equal(PropType.NULL, props.currentProp);
		ToReward(4);
		Assert.Equal(1, Mine.rank);
		int coins = PlayerData.Coin;
		// Double then Buy adds the base 150 again, shown as X300 in total.
		Fresh.Do("click Double", "click Buy");
		Assert.Equal(coins + 150, PlayerData.Coin);
		Assert.Equal("X300", Win<RewardWin>(WindowName.RewardWin).reward1Num.text);
		// Opening and closing the energy popup leaves coins and label unchanged, so the double is
		// not paid twice.
		Fresh.Do("click BuyEnergy", "click CloseEnergy");
		Assert.Equal(coins + 150, PlayerData.Coin);
		Assert.Equal("X300", Win<RewardWin>(WindowName.RewardWin).reward1Num.text);
		GameManager race = GameManager.Instance;
		Fresh.Do("click Retry", "wait 1");
		Assert.NotSame(race, GameManager.Instance);
		Assert.Equal(3, EnergyManager.GetEnergy());
	}

	[Fact]
	public void ACoinLevelPaysFiveACoinAndStoresNoStars() {
		Race(5, TutorialData.GetCoinLine());
		Until(() => Fresh.Current == WindowName.RecordWin);
		// ext holds the coins picked up; the label pads it to three digits, e.g. 7 → "007".
		Assert.True(Mine.ext > 0);
		Assert.Equal(string.Format("{0:000}", Mine.ext), Win<GameUIWin>(WindowName.GameUI).coinsGet.text);
		ToReward(5);
		// 150 plus 5 per coin picked up, e.g. 4 coins → 170.
		Assert.Equal(150 + 5 * Mine.ext, GameManager.Instance.rewardCalc.coinNum);
	}

	[Fact]
	public void TheBossSpeaksBeforeAndAfterAndOnlyFirstPlaceEarnsStars() {
		Race(11, TutorialData.GetBossLine(11, BossLineType.Start));
		Until(() => Fresh.Current == WindowName.RecordWin);
		Fresh.Do("wait 2");
		Assert.Equal(0, Time.timeScale);
		// The closing line depends on whether the user finished first.
		Assert.Equal(TutorialData.GetBossLine(11, Mine.rank == 1 ? BossLineType.Win : BossLineType.Lose), Text("Content"));
		Fresh.Do("click DialogContinue");
		ToReward(11);
	}

	[Fact]
	public void TouchZonesSteerAndTheBrakeSlows() {
		Race(4, control: ControlType.Touch);
		CarController me = Me.GetComponent<CarController>();
		Fresh.Do("wait 3", "press LeftSteer", "wait 0.1");
		Assert.Equal(-1, me.steering);
		// Both zones held cancel to 0; releasing left leaves right's +1.
		Fresh.Do("press RightSteer", "wait 0.1");
		Assert.Equal(0, me.steering);
		Fresh.Do("release LeftSteer", "wait 0.1");
		Assert.Equal(1, me.steering);
		Fresh.Do("release RightSteer", "press Brake", "wait 1");
		Assert.True(Me.GetComponent<CarDynamics>().carVeloMPS < 1);
		Fresh.Do("release Brake", "wait 1");
		Assert.True(Me.GetComponent<CarDynamics>().carVeloMPS > 3);
	}

	[Fact]
	public void PauseResumesRestartsAndExitsToTheLevelList() {
		Race(4);
		Fresh.Do("click Pause");
		Assert.Equal(WindowName.Pause, Fresh.Current);
		Assert.Equal(0, Time.timeScale);
		Fresh.Do("click Resume");
		Assert.Equal(1, Time.timeScale);
		// Escape opens the pause window and a second press closes it.
		Fresh.Do("key Escape");
		Assert.Equal(WindowName.Pause, Fresh.Current);
		Fresh.Do("key Escape");
		Assert.Equal(WindowName.GameUI, Fresh.Current);
		GameManager before = GameManager.Instance;
		// Pause clicked one second into the restarted race leaves GameUI current; the new
		// GameManager instance shows Restart rebuilt the race.
		Fresh.Do("click Pause", "click Restart", "wait 1", "click Pause");
		Assert.NotSame(before, GameManager.Instance);
		Assert.Equal(WindowName.GameUI, Fresh.Current);
		Fresh.Do("wait 4", "click Continue", "click Pause", "click Exit", "wait 3");
		Assert.True(SceneManager.isUIScene);
		Assert.Equal(WindowName.SelectLevelWin, Fresh.Current);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ANewUserIsTaughtOnLevel0ThenLevel1() {
		Fresh.Start();
		// Without a finished tutorial state, Play leads into level 0's tutorial.
		Fresh.Do("wait 4", "click Play", "wait 3");
		Assert.Equal(TutorialData.lines1[0], Text("Content"));
		Fresh.Do("click DialogContinue", "click SetAcceleration", "tilt -0.25", "wait 9");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(TutorialData.lines1[2], Text("Content"));
		Fresh.Do("click DialogContinue", "click Back", "wait 1", "click DialogContinue", "click Brake", "wait 1");
		Assert.Equal(TutorialData.lines1[4], Text("Content"));
		Fresh.Do("click DialogContinue");
		Assert.Equal(PlayerTutorialState.Level1, PlayerTutorialData.TutorialState);
		ToReward(0);
		Fresh.Do("click Next", "wait 3");
		Assert.Equal(1, GlobalData.SelectedLevel);
		Assert.Equal(TutorialData.lines3[0], Text("Content"));
		Fresh.Do("click DialogContinue", "wait 1", "click DialogContinue", "wait 6", "click DialogContinue", "wait 1");
		// Taps on the background leave the free prop waiting.
		Fresh.Do("click DialogContinue", "wait 1", "click DialogContinue", "wait 1");
		Assert.Equal(0, Time.timeScale);
		// Only StartShield ends the pause; the shield is then on, the tutorial finished and time
		// running.
		Fresh.Do("click StartShield", "wait 1", "click DialogContinue");
		Assert.True(Me.propsController.isShield);
		Assert.Equal(PlayerTutorialState.Finished, PlayerTutorialData.TutorialState);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void LapsCountFromTheLastWaypointAndRanksSkipFinishedCars() {
		Race(6);
		// A lap counts only from the last waypoint, 15 of 16: from 5 the lap stays 0, from 15 it
		// rises to 1 and the target wraps to 0.
		Me.curIdx = 5;
		Me.OnEnterFinishZone();
		Assert.Equal(0, Me.round);
		Me.curIdx = 15;
		Me.OnEnterFinishZone();
		Assert.Equal(1, Me.round);
		Assert.Equal(0, Me.curIdx);
		// Laps, then waypoint, then distance to it; a finished car holds no rank and the rest follow it.
		for (int i = 0; i < 3; i++) { Car(i).round = 1; Car(i).curIdx = 4; Car(i).distToTargetSqr = 10 * i; }
		// Cars 0–2 share lap 1 and waypoint 4 at squared distances 0, 10, 20; car 2 moves on to
		// waypoint 6 and leads, then car 0 (nearest), car 1, and index 5 fourth.
		Car(2).curIdx = 6;
		CarsManager.Instance.CheckCarsRank();
		Assert.Equal(new[] { 2, 3, 1, 4 }, new[] { 0, 1, 2, 5 }.Select(i => CarsManager.Instance.GetRank(Car(i).gameObject)));
		Car(2).finished = true;
		CarsManager.Instance.CheckCarsRank();
		Assert.Equal(-1, CarsManager.Instance.GetRank(Car(2).gameObject));
		Assert.Equal(new[] { Car(0).gameObject, Car(1).gameObject }, CarsManager.Instance.GetFrontAllCars(Me.gameObject));
		Me.curIdx = 15;
		Me.OnEnterFinishZone();
		Assert.True(Me.finished);
		Assert.Equal(4, Mine.rank);
	}

	[Fact]
	public void RewardsFollowStarsDoubleAndCoins() {
		Race(6);
		RewardCalcManager calc = GameManager.Instance.rewardCalc;
		// Level 6 pays 0, 60, 110, 160 coins for 0–3 stars; drops need 2 stars, at most one at 2
		// and at least one at 3, each item 2 or 7.
		int[] paid = { 0, 60, 110, 160 };
		for (int stars = 0; stars <= 3; stars++) {
			GlobalData.starNum = stars;
			calc.CalcReward();
			Assert.Equal(paid[stars], calc.coinNum);
			int[] drops = new[] { calc.dropItem1, calc.dropItem2 }.Where(d => d != -1).ToArray();
			Assert.True(stars <= 1 ? drops.Length == 0 : stars == 2 ? drops.Length <= 1 : drops.Length >= 1);
			Assert.All(drops, d => Assert.Contains(d, new[] { 2, 7 }));
		}
		PlayerData.HasBuyDouble = true;
		GlobalData.gameType = GameType.Coin;
		// starNum is still 3 from the loop's last pass, so a coin race with 4 coins and the double
		// pays (160 + 5 × 4) × 2 = 360.
		GameManager.Instance.RecordResult(new RacingResultData { rank = 1, isUser = true, ext = 4 });
		calc.CalcReward();
		Assert.Equal((160 + 20) * 2, calc.coinNum);
	}
}
