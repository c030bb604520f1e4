/*
 * Drives the menus through the Player's text commands (wait, click, key, drag, quit) after
 * Fresh.Start. Stored state such as tutorial progress, stars, energy and coin-level cooldowns goes
 * into PlayerPrefs and EncryptedPlayerPrefs before the screens read it. The tests then assert on
 * the current window, label texts and stored values. Menu's setup callback runs between the
 * title's first entry and the Play click, so what it stores is in place when MainWin and HeadWin
 * first show it. Stored times are compared as minutes from now, so time checks allow small ranges
 * while the real clock keeps running.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The title screen, main menu, top bar, settings, level select and info, energy, popups and the exit window.
public class MenuTests {
	// A fresh start past the tutorial; setup runs once PlayWin has made the first entry, then Play opens MainWin.
	static void Menu(Action setup = null) {
		Fresh.Start();
		PlayerPrefs.SetInt("PlayerTutorialState", (int)PlayerTutorialState.Finished);
		Fresh.Do("wait 4");
		if (setup != null) setup();
		Fresh.Do("click Play");
	}

	static T Win<T>(WindowName name) where T : WindowBase { return (T)UIManager.Instance.GetWindow(name); }
	/// <summary>
	/// The null-conditional makes a window that was never created count as closed, and comparing
	/// with true turns the resulting null into false.
	/// </summary>
	static bool Open(WindowName name) { return Win<WindowBase>(name)?.gameObject.activeSelf == true; }
	static int Energy { get { return EnergyManager.GetEnergy(); } }
	/// <summary>
	/// This is positive for a time still ahead. A time stored 75 minutes ahead reads as just under
	/// 75, because the clock moves on after storing.
	/// </summary>
	static double MinutesTo(string stored) { return (DateTime.Parse(stored) - DateTime.Now).TotalMinutes; }

	// Energy as stored: the count and the time it is full again, minutes from now.
	static void SetEnergy(int energy, double fullInMinutes) {
		EncryptedPlayerPrefs.SetInt("energy", energy);
		// This format drops fractions of a second, so a stored time can be up to a second earlier
		// than asked for. That is why checks use ranges such as 74.9 to 75.
		EncryptedPlayerPrefs.SetString("EnergyFullTime", DateTime.Now.AddMinutes(fullInMinutes).ToString("yyyy-MM-dd HH:mm:ss"));
	}

	/// <summary>
	/// Tests index this array by level, such as levels[5] for the level labelled 1-6.
	/// </summary>
	static LevelInfo[] Levels { get { return UnityEngine.Object.FindObjectsOfType(typeof(LevelInfo)).Cast<LevelInfo>().ToArray(); } }

	[Fact]
	public void PlayStartsTheTutorialLevelUntilItIsDoneThenOpensTheMainMenu() {
		// While the tutorial is unfinished, Play must pick the level whose index is the state's
		// integer value. It must queue that level's scene and leave energy at its full 5.
		foreach (PlayerTutorialState state in new[] { PlayerTutorialState.None, PlayerTutorialState.Level1 }) {
			Fresh.Start();
			PlayerPrefs.SetInt("PlayerTutorialState", (int)state);
			Fresh.Do("wait 4");
			Assert.False(Open(WindowName.TurnTableWin));
			Fresh.Do("click Play", "wait 1");
			Assert.Equal((int)state, GlobalData.SelectedLevel);
			Assert.Equal(GameData.Instance.GetLevelScene((int)state), SceneManager.NextSceneLevel);
			Assert.Equal(5, Energy);
		}
		// A later entry pops the free spin once; Escape then asks to exit.
		Fresh.Start();
		PlayerPrefs.SetInt("FirstEnter", 1);
		PlayerPrefs.SetInt("PlayerTutorialState", (int)PlayerTutorialState.Finished);
		Fresh.Do("wait 4");
		Assert.True(Open(WindowName.TurnTableWin));
		// After the spin is closed, Play opens the main menu and Back returns to PlayWin, and the
		// spin must not pop a second time.
		Fresh.Do("click CloseTurnTable", "click Play", "click Back", "wait 1");
		Assert.Equal(WindowName.PlayWin, Fresh.Current);
		Assert.False(Open(WindowName.TurnTableWin));
		Fresh.Do("key Escape");
		Assert.True(Open(WindowName.ExitWin));
		// Declining the exit leaves PlayWin working: Play still opens MainWin.
		Fresh.Do("click NoBtOnClick", "click Play");
		Assert.Equal(WindowName.MainWin, Fresh.Current);
	}

	[Fact]
	public void MainMenuButtonsOpenTheirScreensAndTheTopBarShowsTheWallet() {
		Menu(() => { EncryptedPlayerPrefs.SetInt("allStars", 7); SetEnergy(3, 20.5); PlayerData.Rate(); });
		HeadWin head = Win<HeadWin>(WindowName.Head);
		Assert.Equal(new[] { "1000", "1000", "7", "3" }, new[] { head.coinNum.text, head.gemNum.text, head.starNum.text, head.lifeNum.text });
		Assert.True(head.EnergyTimeLeft.enabled);
		// Energy is 3 of 5 and full in 20.5 minutes. At 15 minutes a point, the next point is 20.5
		// − 15 = 5.5 minutes away, so the countdown starts with "05:".
		Assert.StartsWith("05:", head.EnergyTimeLeft.text);
		// Each main-menu button must open its window with the top bar kept visible, and Escape
		// must come back to MainWin.
		foreach (var (button, win) in new[] { ("Mission", WindowName.SelectLevelWin), ("Shop", WindowName.Shop), ("Car", WindowName.CarData),
			("Training", WindowName.TrainingWin), ("Driver", WindowName.SelectCharacterWin) }) {
			Fresh.Do("click " + button, "wait 0.5");
			Assert.Equal(win, Fresh.Current);
			Assert.True(head.gameObject.activeSelf);
			Fresh.Do("key Escape", "wait 0.5");
			Assert.Equal(WindowName.MainWin, Fresh.Current);
		}
		Fresh.Do("click Gift");
		Assert.True(Open(WindowName.SaleWin));
		// Escape closes the sale popup. BuyJew opens the shop on page 1, and BuyCoin opens it on
		// page 0.
		Fresh.Do("key Escape", "click BuyJew");
		Assert.Equal(WindowName.Shop, Fresh.Current);
		Assert.Equal(1, GlobalData.ShopPageIdx);
		Fresh.Do("key Escape", "click BuyCoin");
		Assert.Equal(0, GlobalData.ShopPageIdx);
		Fresh.Do("key Escape", "click Back");
		Assert.Equal(WindowName.PlayWin, Fresh.Current);
		Assert.False(head.gameObject.activeSelf);
	}

	[Fact]
	public void SettingsStoreSoundAndTheControlTypeChosenOnBackForTheNextRun() {
		// GetTempFileName creates the file, and deleting it leaves an unused path. Fresh.Start
		// then opens empty prefs, and quit saves them there for the second run.
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Fresh.Start(prefs);
		Fresh.Do("wait 4", "click Setting", "click sfx", "click music", "click Right");
		// Right sets Touch at once, but after Back the test expects Acceleration, and the second
		// run's settings must show that stored choice.
		Assert.Equal(ControlType.Touch, PlayerData.controlType);
		Fresh.Do("click Back");
		Assert.Equal(WindowName.PlayWin, Fresh.Current);
		Assert.False(PlayerData.IsSFXOn || PlayerData.IsMusicOn);
		Assert.Equal(ControlType.Acceleration, PlayerData.controlType);
		Fresh.Do("quit");

		Fresh.Start(prefs);
		// The second run is a later entry, so the free spin pops first and must be closed before
		// Setting can be clicked.
		Fresh.Do("wait 4", "click CloseTurnTable", "click Setting");
		SettingWin s = Win<SettingWin>(WindowName.Setting);
		Assert.Equal("sfxOff", s.sfxIS.GetComponent<UISprite>().spriteName);
		Assert.Equal("musicOff", s.musicIS.GetComponent<UISprite>().spriteName);
		// Texture 1 shown and texture 0 hidden is how the window displays the stored control type.
		Assert.True(s.textures[1].gameObject.activeSelf && !s.textures[0].gameObject.activeSelf);
		File.Delete(prefs);
	}

	[Fact]
	public void LevelSelectPagesLocksByStarsAndRefusesACoolingCoinLevel() {
		Menu(() => {
			EncryptedPlayerPrefs.SetInt("allStars", 8);
			PlayerPrefs.SetInt("NextLevelIdx", 7);
			// Coin level 5 is stored as cooling for another 75.5 minutes. Its time uses DateTime's
			// default string form, unlike the fixed format used for energy.
			EncryptedPlayerPrefs.SetString("coinlv5", DateTime.Now.AddMinutes(75.5).ToString());
		});
		Fresh.Do("click Mission", "wait 0.1");
		LevelInfo[] levels = Levels;
		Assert.Equal(60, levels.Length);
		// Labels of three levels by index: index 5 is 1-6, index 6 is 2-1 and index 11 is boss.
		Assert.Equal(new[] { "1-6", "2-1", "boss" }, new[] { 5, 6, 11 }.Select(i => levels[i].GetComponentInChildren<UILabel>().text));
		PageView view = UIManager.Instance.currentWin.GetComponentInChildren<PageView>();
		Assert.Equal(1, view.currentPageIdx);
		Assert.True(Fresh.Shown("Left") && Fresh.Shown("Right"));
		// A long drag pages, a short slow one springs back.
		Fresh.Do("drag LevelPage(Clone) -300", "wait 1");
		Assert.Equal(2, view.nearestPage);
		Fresh.Do("drag LevelPage(Clone) 60", "wait 1");
		Assert.Equal(2, view.nearestPage);
		Fresh.Do("click Left", "click Left", "wait 1");
		Assert.Equal(0, view.nearestPage);
		Assert.False(Fresh.Shown("Left"));
		// A slow drag past half a page settles on the next page, and Right goes on from there.
		Program.Drag(GameObject.Find("LevelPage(Clone)"), Enumerable.Repeat(-8f, 50).ToArray());
		Fresh.Do("wait 1", "click Right", "wait 1");
		Assert.Equal(2, view.nearestPage);
		// A slow drag with a still frame in it is no flick.
		Program.Drag(GameObject.Find("LevelPage(Clone)"), new[] { -8f, 0 }.Concat(Enumerable.Repeat(-8f, 9)).ToArray());
		Fresh.Do("wait 1");
		Assert.Equal(2, view.nearestPage);
		Fresh.Do("click Left", "click Left", "wait 1");
		// Eight stars open levels 0-5; level 6 needs ten.
		Assert.True(levels[5].GetComponent<UIButton>().enabled);
		Assert.False(levels[6].GetComponent<UIButton>().enabled);
		Assert.Equal("10", levels[6].LevelStarNeed.text);
		// The test treats "#7" as the level at index 6. That level is locked, so the click must
		// leave the level list open.
		Fresh.Do("click LevelInfo(Clone)#7");
		Assert.Equal(WindowName.SelectLevelWin, Fresh.Current);
		// The 75.5 minutes stored for coin level 5 show as 01:15 and some seconds.
		Assert.StartsWith("01:15:", levels[5].timeCountDown.text);
		Fresh.Do("click LevelInfo(Clone)#6");
		Assert.True(Open(WindowName.PopupWin));
		Assert.Equal("the level can be played again [ff2020]01:15[-] later.", Win<PopupWin>(WindowName.PopupWin).content.text);
		Fresh.Do("key Escape");
		Assert.False(Open(WindowName.PopupWin));
		// Escape and Ok each close the cooldown popup.
		Fresh.Do("click LevelInfo(Clone)#6", "click Ok");
		Assert.False(Open(WindowName.PopupWin));
	}

	[Fact]
	public void GameStartSpendsOneEnergyAndStartsTheCoinCooldownOrAsksToBuyEnergy() {
		// Energy is 0 and full in 75 minutes, which is five points of 15 minutes, so none is back
		// yet. GameStart must offer to buy energy, and no scene is queued (−1).
		Menu(() => { EncryptedPlayerPrefs.SetInt("allStars", 8); SetEnergy(0, 75); });
		Fresh.Do("click Mission", "click LevelInfo(Clone)#6");
		LevelInfoWin info = Win<LevelInfoWin>(WindowName.LevelInfoWin);
		Assert.Equal(new[] { "1-6", "coins mode", "" }, new[] { info.titleLable.text, info.mode.text, info.goal.text });
		Fresh.Do("click GameStart");
		Assert.True(Open(WindowName.BuyEnergy));
		Assert.Equal(-1, SceneManager.NextSceneLevel);
		Fresh.Do("click CloseEnergy");
		// Fifteen minutes pass: one point is back.
		SetEnergy(0, 60);
		// The point that came back is spent. This leaves 0 energy and moves the full time out to
		// 75 minutes, and coin level 5 then cools for 360 minutes, which is six hours.
		Fresh.Do("click GameStart");
		Assert.Equal(0, Energy);
		Assert.InRange(MinutesTo(EncryptedPlayerPrefs.GetString("EnergyFullTime", "")), 74.9, 75);
		Assert.InRange(MinutesTo(EncryptedPlayerPrefs.GetString("coinlv5", "")), 359.9, 360);
		Assert.Equal(5, PlayerPrefs.GetInt("NextLevelIdx", 0));
		Assert.Equal(GameData.Instance.GetLevelScene(5), SceneManager.NextSceneLevel);
	}

	[Fact]
	public void EnergyComesBackOverTimeAndIsBoughtWithGems() {
		// Full in 20 minutes means two points missing, so 3 show. Full in 5 minutes means one
		// point missing, so 4 show after the next frame.
		Menu(() => SetEnergy(3, 20));
		HeadWin head = Win<HeadWin>(WindowName.Head);
		Assert.Equal("3", head.lifeNum.text);
		SetEnergy(3, 5);
		Fresh.Do("wait 0.1");
		Assert.Equal("4", head.lifeNum.text);
		// Nine gems is below the price of 10, so FillEnergy must raise the LackGem popup over the
		// energy window.
		PlayerData.Gem = 9;
		Fresh.Do("click BuyEnergy", "click FillEnergy");
		Assert.True(Open(WindowName.PopupWin) && Open(WindowName.BuyEnergy));
		Assert.Equal(PopWinContent.LackGem, PopupWin.contentType);
		Fresh.Do("click No");
		Assert.True(Open(WindowName.BuyEnergy) && !Open(WindowName.PopupWin));
		// Yes on LackGem opens the gem page of the shop, and energy stays at 4.
		Fresh.Do("click FillEnergy", "click Yes");
		Assert.Equal(WindowName.Shop, Fresh.Current);
		Assert.Equal(1, GlobalData.ShopPageIdx);
		Assert.Equal(4, Energy);
		PlayerData.Gem = 100;
		Fresh.Do("key Escape", "click BuyEnergy", "click FillEnergy", "wait 0.1");
		// With 100 gems, a refill takes 10 and fills energy to 5. It also hides the countdown,
		// closes the window and records that energy was bought.
		Assert.Equal(new[] { "5", "90" }, new[] { head.lifeNum.text, head.gemNum.text });
		Assert.False(head.EnergyTimeLeft.enabled || Open(WindowName.BuyEnergy));
		Assert.True(PlayerData.HasBuyEnergy);
		Fresh.Do("click BuyEnergy");
		// With energy full, BuyEnergy must not open its window.
		Assert.False(Open(WindowName.BuyEnergy));
		// The price is 10 gems however many points are missing.
		SetEnergy(0, 75);
		Fresh.Do("click BuyEnergy", "click FillEnergy");
		// A refill from 0 points still costs 10 gems, so 90 gems become 80.
		Assert.Equal(80, PlayerData.Gem);
		Assert.Equal(5, Energy);
		// Spending from full brings the hidden countdown back.
		EnergyManager.CostOneEnergy();
		Fresh.Do("wait 0.1");
		Assert.True(head.EnergyTimeLeft.enabled);
		// After one point is spent from full, the next point is just under 15 minutes away once
		// 0.1 s has passed.
		Assert.StartsWith("14:5", head.EnergyTimeLeft.text);
	}

	[Fact]
	public void PopupYesLeadsToTheShopOrTheSpinAndNoCloses() {
		// With no coins and no gems, buying with coins raises LackCoin, and a driver bought with a
		// prop raises LackGift.
		Menu(() => { PlayerData.Coin = 0; PlayerData.Gem = 0; });
		Fresh.Do("click Car", "click Right", "click BuyUseCoin");
		Assert.Equal(PopWinContent.LackCoin, PopupWin.contentType);
		Fresh.Do("click No");
		Assert.False(Open(WindowName.PopupWin));
		Fresh.Do("click BuyUseCoin", "click Yes");
		Assert.Equal(WindowName.Shop, Fresh.Current);
		Assert.Equal(0, GlobalData.ShopPageIdx);
		// Two Escapes leave the shop and then the car screen, which returns to MainWin.
		Fresh.Do("key Escape", "key Escape", "click Driver", "click Right", "click BuyUseProp");
		Assert.Equal(PopWinContent.LackGift, PopupWin.contentType);
		Fresh.Do("click Yes");
		Assert.False(Open(WindowName.PopupWin));
		Assert.True(Open(WindowName.TurnTableWin));
		// The spin opened from the popup must sit on the Popup2Layer layer.
		Assert.Equal(LayerMask.NameToLayer(LayerName.Popup2Layer), Win<TurnTableWin>(WindowName.TurnTableWin).gameObject.layer);
		// The first level list asks once for a rating.
		Fresh.Do("click CloseTurnTable", "key Escape", "click Mission");
		Assert.Equal(PopWinContent.Rate, PopupWin.contentType);
		Fresh.Do("click Yes");
		Assert.False(Open(WindowName.PopupWin));
		Assert.True(PlayerData.HasShowRate());
		// Once the rating was asked, opening the level list again shows no popup.
		Fresh.Do("key Escape", "click Mission");
		Assert.False(Open(WindowName.PopupWin));
	}

	[Fact]
	public void ExitSetsTheRemindersThenQuits() {
		Menu(() => SetEnergy(3, 20.5));
		// The reminder times are written to the console. Output is captured here and restored in
		// finally, so a failed step does not leave Console redirected for the tests that follow.
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try {
			Fresh.Do("click Back", "key Escape", "click YesBtOnClick");
		} finally {
			Console.SetOut(console);
		}
		// Full in 20.5 minutes is written as 20. The sale value may be either of two neighbouring
		// minutes because the clock can cross a minute, and any lucky value passes.
		Assert.Matches("alarms in minutes: energy 20, lucky \\d+, sale 25(19|20)", log.ToString());
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void LevelsUnlockAtTheirStarsAndTheListOpensPastTwoStarLevels() {
		Fresh.Start();
		EncryptedPlayerPrefs.SetInt("allStars", 9);
		// Nine stars keep levels 4 and 5 open and level 6 locked, and ten stars open level 6.
		Assert.Equal(new[] { false, false, true }, new[] { 4, 5, 6 }.Select(PlayerData.IsLevelLocked));
		EncryptedPlayerPrefs.SetInt("allStars", 10);
		Assert.False(PlayerData.IsLevelLocked(6));
		// With one or two stars on level 6, NextLevelIdx stays at 6. Only a total of 12 stars
		// moves it to 7, and reading it writes 7 back to PlayerPrefs.
		EncryptedPlayerPrefs.SetInt("star6", 1);
		PlayerPrefs.SetInt("NextLevelIdx", 6);
		Assert.Equal(6, PlayerData.NextLevelIdx);
		EncryptedPlayerPrefs.SetInt("star6", 2);
		Assert.Equal(6, PlayerData.NextLevelIdx);
		EncryptedPlayerPrefs.SetInt("allStars", 12);
		Assert.Equal(7, PlayerData.NextLevelIdx);
		Assert.Equal(7, PlayerPrefs.GetInt("NextLevelIdx", 0));
	}

	[Fact]
	public void EnergyReturnsOnePointPerFifteenMinutesUpToFive() {
		Fresh.Start();
		// Each pair is minutes to full and expected energy. For example, 44 minutes means three
		// 15-minute points are still missing, which gives 2. Values of 75 and over give 0, and a
		// past time gives the cap of 5. Each read also rewrites the stored count.
		foreach (var (minutesToFull, energy) in new[] { (100.0, 0), (74, 0), (59, 1), (44, 2), (29, 3), (1, 4), (-1, 5) }) {
			SetEnergy(0, minutesToFull);
			Assert.Equal(energy, Energy);
			Assert.Equal(energy, EncryptedPlayerPrefs.GetInt("energy", -1));
		}
		// Once energy is full, the stored full time is at the present.
		Assert.InRange(MinutesTo(EncryptedPlayerPrefs.GetString("EnergyFullTime", "")), -0.1, 0);
		EnergyManager.CostOneEnergy();
		EnergyManager.CostOneEnergy();
		Assert.Equal(3, Energy);
		// Two points spent from 5 leave 3, and full is then 2 × 15 = 30 minutes away.
		Assert.InRange(MinutesTo(EncryptedPlayerPrefs.GetString("EnergyFullTime", "")), 29.9, 30);
	}

	[Fact]
	public void CoinLevelsCoolDownSixToFourteenHoursThenOpenAgain() {
		Menu(() => EncryptedPlayerPrefs.SetInt("allStars", 100));
		int[] coinLevels = { 5, 17, 29, 41, 53 };
		foreach (int lv in coinLevels)
			PlayerData.SetCoinLvCanPlayTime(lv);
		// Coin levels come every 12 levels from level 5. Each cools two hours longer than the one
		// before, from 6 to 14 hours, rounded to whole hours.
		Assert.Equal(new[] { 6, 8, 10, 12, 14 }, coinLevels.Select(lv => (int)Math.Round((PlayerData.GetCoinLvCanPlayTime(lv) - DateTime.Now).TotalHours)));
		// A cooldown that ended a second ago hides level 5's countdown and lets its info window
		// open, while level 17 is still cooling.
		EncryptedPlayerPrefs.SetString("coinlv5", DateTime.Now.AddSeconds(-1).ToString());
		Fresh.Do("click Mission", "wait 0.1");
		Assert.False(Levels[5].timeCountDown.enabled);
		Assert.True(Levels[17].timeCountDown.enabled);
		Fresh.Do("click LevelInfo(Clone)#6");
		Assert.Equal(WindowName.LevelInfoWin, Fresh.Current);
	}
}
