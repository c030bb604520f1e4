/*
 * Plays the UI scene's shop, sale, garage, character and turntable windows through their buttons,
 * checking PlayerData balances, owned items and window labels after each step. MainMenu starts
 * past the tutorial; persistence tests give Fresh.Start a temp prefs path, "quit", then start
 * again on the same path and delete it afterwards. Spins are made repeatable by setting
 * Random.seed first, and one test replays the weighted roll itself to predict the winning slot.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The UI scene's shop, sale, garage, upgrades, characters and lucky spin, played through their buttons.
public class ShopTests {
	// A fresh start past the tutorial, on the main menu (coins and gems 1000 each).
	static void MainMenu(string prefs = null) {
		// The tutorial state is set before Play is clicked, so Play leads to the menus and not the
		// tutorial level.
		Fresh.Start(prefs);
		PlayerPrefs.SetInt("PlayerTutorialState", (int)PlayerTutorialState.Finished);
		Fresh.Do("wait 4", "click Play");
	}

	static T Win<T>(WindowName name) where T : WindowBase { return (T)UIManager.Instance.GetWindow(name); }

	/// <summary>
	/// Needs both a visible Yes button and the matching content type.
	/// </summary>
	static bool Popup(PopWinContent content) { return Fresh.Shown("Yes") && PopupWin.contentType == content; }

	[Fact]
	public void ShopPagesReachBillingThatNeverPaysAndStartPropsCostThirtyGems() {
		MainMenu();
		Fresh.Do("click Shop", "click ShowGem");
		Assert.Equal(WindowName.Shop, Fresh.Current);
		Assert.Equal(1, UIManager.Instance.currentWin.GetComponentInChildren<PageView>().currentPageIdx);
		// Pack buttons go to billing, yet both balances stay at 1000.
		Fresh.Do("click CoinPack1", "click GemPack4", "wait 1");
		Assert.Equal(1000, PlayerData.Coin);
		Assert.Equal(1000, PlayerData.Gem);
		Fresh.Do("click ShowItem", "click BuyShield");
		// A start Shield costs 30 gems: 1000 → 970, shown as "own:1".
		Assert.Equal(970, PlayerData.Gem);
		Assert.Equal(1, PlayerData.GetStartProp(PropType.Shield));
		Assert.Contains(UIManager.Instance.currentWin.GetComponentsInChildren<ShopProp>(), p => p.propType == PropType.Shield && p.ownNum.text == "own:1");
	}

	[Fact]
	public void TheGiftOpensTheSaleThatSellsTheBundleAndLunelOnceFor78Gems() {
		Fresh.Start();
		PlayerPrefs.SetInt("PlayerTutorialState", (int)PlayerTutorialState.Finished);
		Fresh.Do("wait 4", "click SaleGift");
		Assert.True(Fresh.Shown("BuySale"));
		Fresh.Do("key Escape", "click Play");
		Assert.StartsWith("47:59:", GameObject.Find("SaleTime").GetComponent<UILabel>().text);
		Fresh.Do("click Gift", "click BuySale");
		// The sale costs 78 gems, 1000 → 922, for start props 2, 2, 1, 1 and Lunel.
		Assert.Equal(922, PlayerData.Gem);
		Assert.Equal(new[] { 2, 2, 1, 1 }, new[] { PropType.Shield, PropType.SeekerMissile, PropType.InvincibleSpeedUp, PropType.ink }.Select(PlayerData.GetStartProp));
		Assert.True(PlayerData.HasBuyCharacter(CharacterName.Lunel) && PlayerData.HasBuySale);
		Fresh.Do("click GetSaleOk", "wait 0.1");
		Assert.False(Fresh.Shown("Gift"));
		Fresh.Do("key Escape");
		Assert.Equal(WindowName.PlayWin, Fresh.Current);
		Assert.False(Fresh.Shown("SaleGift"));
	}

	[Fact]
	public void CarsAreBoughtSelectedColouredAndKeptForTheNextRun() {
		// GetTempFileName creates the file; deleting it gives Fresh.Start a path with no saved
		// prefs.
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		MainMenu(prefs);
		Fresh.Do("click Car", "click Right");
		CarData car = Win<CarData>(WindowName.CarData);
		Assert.Equal(new[] { "CAR 01", "5000", "50" }, new[] { car.carNameLabel.text, car.carPriceCoin.text, car.carPriceGem.text });
		Fresh.Do("click BuyUseGem", "click select", "click ChangeColor", "quit");

		MainMenu(prefs);
		Fresh.Do("click Car");
		car = Win<CarData>(WindowName.CarData);
		Assert.Equal(new[] { "CAR 01", "SELECTED" }, new[] { car.carNameLabel.text, car.selectLabel.text });
		// 50 gems paid, 1000 → 950; one ChangeColor gives index 1; both survive the restart.
		Assert.Equal(950, PlayerData.Gem);
		Assert.Equal(CarName.Car02, PlayerData.Car);
		Assert.Equal(1, PlayerData.GetCarColorIndex(CarName.Car02));
		File.Delete(prefs);
	}

	[Fact]
	public void UpgradeTakesCoinsAndPartsAndSendsMissingPartsToTheTurntable() {
		MainMenu();
		PlayerData.SetDropNum(7, 1);
		PlayerData.SetDropNum(1, 1);
		Fresh.Do("click Car", "click UpgradeAcceleration");
		CarUpdate up = Win<CarUpdate>(WindowName.CarUpdate);
		// The first acceleration level costs 100 coins and one each of drops 7 and 1, shown as
		// held/needed.
		Assert.Equal(new[] { "ACCELERATION", "100", "1/1", "1/1" }, new[] { up.title.text, up.needNum[0].text, up.needNum[1].text, up.needNum[2].text });
		Fresh.Do("click LevelUp");
		Assert.Equal(1, PlayerData.GetCarLv(CarName.BeachCar, CarUpadeteType.Acceleration));
		Assert.Equal(new[] { 900, 0, 0 }, new[] { PlayerData.Coin, PlayerData.GetDropNum(7), PlayerData.GetDropNum(1) });
		Assert.Equal(new[] { "200", "0/1", "0/1" }, new[] { up.needNum[0].text, up.needNum[1].text, up.needNum[2].text });
		Fresh.Do("click LevelUp");
		// 900 coins cover the 200, so the popup is for missing parts; nothing is taken, and Yes
		// opens the turntable.
		Assert.True(Popup(PopWinContent.LackCarItem));
		Assert.Equal(900, PlayerData.Coin);
		Fresh.Do("click Yes");
		Assert.True(Fresh.Shown("Spin"));
	}

	[Fact]
	public void CharactersAreBoughtWithCoinsOrGiftsAndSelected() {
		MainMenu();
		PlayerData.Coin = 5000;
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// Console.Out is captured for the purchase log and restored before the asserts, so a
		// failing one cannot leave it on the StringWriter.
		Console.SetOut(log);
		Fresh.Do("click Driver", "click Right", "click BuyUseProp");
		SelectCharacterWin win = Win<SelectCharacterWin>(WindowName.SelectCharacterWin);
		Assert.Equal(new[] { "SUGER", "3000", "0/10" }, new[] { win.characterName.text, win.charPriceCoin.text, win.charPropNum.text });
		Assert.True(Popup(PopWinContent.LackGift));
		Fresh.Do("click No", "click BuyUseCoin");
		// Without gifts LackGift opens; coins then buy Suger, 5000 − 3000 = 2000.
		Assert.Equal(2000, PlayerData.Coin);
		Assert.True(PlayerData.HasBuyCharacter(CharacterName.Suger));
		PlayerData.SetCharacterGift(CharacterName.Lunel, 15);
		Fresh.Do("click Right", "click BuyUseProp", "click select");
		Console.SetOut(console);
		// Buying Lunel with 15 gifts leaves 0, and only that gift purchase is logged.
		Assert.Equal(0, PlayerData.GetCharacterGift(CharacterName.Lunel));
		Assert.Equal(CharacterName.Lunel, PlayerData.character);
		Assert.Equal("SELECTED", win.selectLabel.text);
		Assert.DoesNotContain("GetCharacter_2 type=Gift", log.ToString());
		Assert.Contains("GetCharacter_3 type=Gift", log.ToString());
	}

	[Fact]
	public void TurntableSpinsFreeThenForRisingGemsAndIsFreeAgainNextDay() {
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Fresh.Start(prefs);
		UnityEngine.Random.seed = 1;
		Fresh.Do("wait 4", "click TurnTable", "click Spin", "wait 12");
		Assert.True(Fresh.Shown("GetObjectOk"));
		// The close button waits for the prize of a paid spin.
		Fresh.Do("click GetObjectOk", "click Spin", "wait 1", "click CloseTurnTable", "wait 11");
		Assert.True(Fresh.Shown("GetObjectOk"));
		Fresh.Do("click GetObjectOk");
		TurntableBuyBt price = Win<TurnTableWin>(WindowName.TurnTableWin).turntableBuyBt;
		Assert.Equal(995, PlayerData.Gem);
		Assert.Equal("x7", price.gemNum.text);
		for (int i = 0; i < 5; i++)
			price.ChangePrice();
		Assert.Equal(15, PlayerData.TurnTablePrice);
		Fresh.Do("quit");

		Fresh.Start(prefs);
		Fresh.Do("wait 4");
		// A second start on the same day opens no turntable.
		Assert.False(Fresh.Shown("Spin"));
		Fresh.Do("quit");

		Fresh.Start(prefs);
		// Setting the last day to yesterday makes this start a new day: the turntable opens with
		// its free spin and no gems are taken.
		PlayerPrefs.SetString("Android.LastDay", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
		Fresh.Do("wait 4");
		Assert.True(Fresh.Shown("Spin") && Win<TurnTableWin>(WindowName.TurnTableWin).turntableBuyBt.free.enabled);
		Assert.Equal(995, PlayerData.Gem);
		File.Delete(prefs);
	}

	// The roll picks the first slot whose running weight passes it; that slot is paid and shown.
	[Fact]
	public void SpinPaysAndShowsTheSlotWhereTheWeightsPassTheRoll() {
		Fresh.Start();
		Fresh.Do("wait 4", "click TurnTable");
		TurnTableItem[] slots = Win<TurnTableWin>(WindowName.TurnTableWin).turnTableItem;
		foreach (int seed in new[] { 1, CarSeed() }) {
			UnityEngine.Random.seed = seed;
			float roll = UnityEngine.Random.Range(0f, 99.999f);
			int won = 0;
			while ((roll -= slots[won].weight) >= 0) won++;
			GameItem item = slots[won].gameitem;
			int num = slots[won].num, coin = PlayerData.Coin;
			string icon = slots[won].icon.spriteName;
			// Resetting the seed lets the game's spin start from the same draw the test used.
			UnityEngine.Random.seed = seed;
			Fresh.Do("click Spin", "wait 12");
			Assert.Equal("+" + num, Win<GetObjectWin>(WindowName.GetObjectWin).itemNum[1].text);
			Assert.Equal(icon, Win<GetObjectWin>(WindowName.GetObjectWin).itemIcons[1].spriteName);
			// Car05 becomes owned, coins are added, and any other item is a drop whose id is the
			// number after its name's first four characters.
			if (item == GameItem.Car05)
				Assert.True(PlayerData.HasBuyCar(CarName.Car05));
			else if (item == GameItem.Coin)
				Assert.Equal(coin + num, PlayerData.Coin);
			else
				Assert.Equal(num, PlayerData.GetDropNum(int.Parse(item.ToString().Substring(4))));
			Fresh.Do("click GetObjectOk");
		}
		// Reopened with Car05 owned, its slot is 500 gems, and they are paid.
		Fresh.Do("click CloseTurnTable", "click TurnTable");
		Assert.Equal(GameItem.Gems, slots[13].gameitem);
		// The balance after the spin's price, so the prize should add exactly 500.
		int gems = PlayerData.Gem - PlayerData.TurnTablePrice;
		UnityEngine.Random.seed = CarSeed();
		Fresh.Do("click Spin", "wait 12");
		Assert.Equal(gems + 500, PlayerData.Gem);
	}

	// A seed whose roll lands in Car05's 0.1 at the end of the table.
	static int CarSeed() {
		// Tries seeds from 0 up until a first draw reaches 99.9, inside Car05's last 0.1; the loop
		// has no upper bound.
		for (int seed = 0; ; seed++) {
			UnityEngine.Random.seed = seed;
			if (UnityEngine.Random.Range(0f, 99.999f) >= 99.9f) return seed;
		}
	}

	[Fact]
	public void PurchasesShortOfMoneyOpenTheirPopupAndTakeNothing() {
		MainMenu();
		// 29 gems is one short of a 30-gem start prop, and under the sale's 78 and the car's 50.
		PlayerData.Gem = 29;
		Fresh.Do("click Gift", "click BuySale");
		Assert.True(Popup(PopWinContent.LackGem));
		Assert.False(PlayerData.HasBuySale || PlayerData.HasBuyCharacter(CharacterName.Lunel));
		Fresh.Do("click No", "click CloseSale", "click Shop", "click BuyShield");
		Assert.True(Popup(PopWinContent.LackGem));
		Assert.Equal(0, PlayerData.GetStartProp(PropType.Shield));
		Fresh.Do("click No", "click Back", "click Car", "click Right", "click BuyUseGem");
		Assert.True(Popup(PopWinContent.LackGem));
		Fresh.Do("click No", "click BuyUseCoin");
		Assert.True(Popup(PopWinContent.LackCoin));
		Assert.False(PlayerData.HasBuyCar(CarName.Car02));
		Assert.Equal(new[] { 1000, 29 }, new[] { PlayerData.Coin, PlayerData.Gem });
	}

	// Level 10 is the top: the row offers no upgrade and the popup hides the costs and disables LEVEL UP.
	// Short of coins is reported before parts; Find leads to the shop, the part's level, or the
	// turntable when that level is locked.
	[Fact]
	public void UpgradeStopsAtTenAndFindLeadsToWhereEachCostComesFrom() {
		MainMenu();
		PlayerData.SetDropNum(7, 20);
		PlayerData.SetDropNum(1, 20);
		// The max-speed level is written straight to encrypted prefs as 10, the top.
		EncryptedPlayerPrefs.SetInt("BeachCarMaxSpeed", 10);
		EncryptedPlayerPrefs.SetInt("buyCar06", 1);
		Fresh.Do("click Car");
		Assert.True(Fresh.Shown("UpgradeAcceleration") && Fresh.Shown("InfoMaxSpeed") && !Fresh.Shown("UpgradeMaxSpeed"));
		Fresh.Do("click InfoMaxSpeed");
		CarUpdate up = Win<CarUpdate>(WindowName.CarUpdate);
		Assert.False(up.bt.isEnabled || up.needNum[0].enabled || up.addScore.enabled);
		Assert.True(up.maxValue.enabled);
		PlayerData.Coin = 50;
		// 50 coins is under the 100 cost, so LackCoin comes though 20 of each part are held.
		Fresh.Do("click CloseUpdate", "click InfoAcceleration", "click LevelUp");
		Assert.True(Popup(PopWinContent.LackCoin));
		Fresh.Do("click No", "click InfoAcceleration", "click Find");
		Assert.Equal(WindowName.Shop, Fresh.Current);
		Assert.Equal(0, UIManager.Instance.currentWin.GetComponentInChildren<PageView>().currentPageIdx);
		Fresh.Do("click Back", "click InfoAcceleration", "click Drop7Onclick");
		// Drop 7's place is mission 1-1, and Find opens that level's info with SelectedLevel 0.
		Assert.Equal("mission\n1-1", up.findPlaceLable.text);
		Fresh.Do("click Find");
		Assert.Equal(WindowName.LevelInfoWin, Fresh.Current);
		Assert.Equal(0, GlobalData.SelectedLevel);
		Fresh.Do("click Back", "click Back", "click Car", "click Left", "click InfoWeight", "click SpecDropOnclick");
		Assert.Equal("", up.findPlaceLable.text);
		Fresh.Do("click Find");
		Assert.True(Fresh.Shown("Spin"));
	}
}
