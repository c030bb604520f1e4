/*
 * A prize wheel window. Show fills the items from the parallel reward tables, and Update moves a
 * selector highlight round them, one step each time `interval` seconds pass. Buy charges gems and
 * starts the GetObj coroutine, which picks the prize by weight, speeds the highlight up, and waits
 * until it passes the slot opposite the prize. It then slows the highlight until Update lands on
 * the prize. GetIt credits the reward, raises the price, shows the result popup and resets the
 * wheel shortly after.
 */
using UnityEngine;
using System.Collections;

public class TurnTableWin : WindowBase {
	public TurnTableItem[] turnTableItem;
	private Transform[] ts;
	public ShowLights lights;
	public Transform select;
	private int idx;
	private float nextTime;
	
	public UIButton buyBt;
	public TurntableBuyBt turntableBuyBt;
	
	private float interval = 0.5f;
	/// <summary>
	/// Parallel tables: slot i awards gameItems[i] in amount nums[i], chosen by weights[i]. All
	/// three need the same 14 entries.
	/// </summary>
	private GameItem[] gameItems = new GameItem[14]
	{GameItem.Drop2,GameItem.Drop3,GameItem.Drop4,GameItem.Drop5,
		GameItem.Drop6,GameItem.Coin,GameItem.Drop7,GameItem.Drop8,
		GameItem.Drop9,GameItem.Drop10,GameItem.Drop11,GameItem.Drop12,GameItem.Coin,GameItem.Car05};
	private int[] nums = new int[14]{
		3,3,3,3,3,
		200,3,3,3,3,
		3,3,5000, 1};
	
	private float[] weights = new float[14]{8.4f,8.5f,8,7,5.5f,
		9,9,8.5f,8,7,
		5.5f,5.5f,10, 0.1f};
	
	private float roll;
	
	private int rightIdx;
	private int stopIdx;
	
	public void Awake()
	{
		// ts[i] is where the selector is placed when idx is i.
		ts = new Transform[turnTableItem.Length];
		for (int i = 0; i < turnTableItem.Length; i++) {
			ts[i] = turnTableItem[i].transform;
		}
	}
	
	public override void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	public override void Show()
	{
		gameObject.SetActiveRecursively(true);
		InitData();
		TweenScale tweenS = GetComponentInChildren<TweenScale>();
		if (tweenS) {
			tweenS.ResetToBeginning();
			tweenS.PlayForward();
		}
		// The loop covers the 14 table entries, so turnTableItem needs at least 14 elements. When
		// MyDebug.Test is set, every amount of 3 is shown and awarded as 10.
		for (int i = 0; i < gameItems.Length; i++) {
			turnTableItem[i].gameitem = gameItems[i];
			turnTableItem[i].weight = weights[i];
			if (MyDebug.Test && nums[i] == 3) {
				turnTableItem[i].num = 10;
			}
			else {
				turnTableItem[i].num = nums[i];
			}
			turnTableItem[i].ShowReward();
		}
	}
	
	private bool showIt;
	private bool getOne;
	private bool findStop;
	public void InitData()
	{
		enabled = true;
		showIt = false;
		getOne = false;
		interval = 0.5f;
		// idx is not reset, so the selector starts from the slot where the previous spin stopped.
		select.position = ts[idx].position;
		lights.SetLightSpeed(ShowLights.ShineSpeed.Slow);
		buyBt.isEnabled = true;
		turntableBuyBt.Show();
	}
	
	public void Move()
	{
		enabled = true;
	}
	
	public override void OnEscape()
	{
		// The buy button stays disabled for the whole spin, so neither escape nor the close button
		// can close the window mid-spin.
		if (buyBt.isEnabled) {
			Close();
		}
	}
	
	public void Close() {
		if (!buyBt.isEnabled) {
			return;
		}
		if (gameObject.layer == LayerMask.NameToLayer(LayerName.Popup2Layer)) {
			UIManager.Instance.ClosePopup2();
		} else {
			UIManager.Instance.ClosePopup1();
		}
	}
	
	public void Buy()
	{
		// gemNeed comes from TurntableBuyBt.Show, so a price of 0 or less makes the spin free.
		if (PlayerData.Gem >= turntableBuyBt.gemNeed) {
			PlayerData.Gem -= turntableBuyBt.gemNeed;
			enabled = true;
			getOne = true;
			showIt = false;
			// Disabling buyBt next also makes Update play the coin sound on each selector step for
			// the whole spin.
			StartCoroutine("GetObj");
			buyBt.isEnabled = false;
			
			FlurryManager.Lottery(turntableBuyBt.gemNeed);
		} else {
			PopupWin.contentType = PopWinContent.LackGem;
			UIManager.Instance.ShowPopup2(WindowName.PopupWin);
		}
	}
	
	public IEnumerator GetObj()
	{
		lights.SetLightSpeed(ShowLights.ShineSpeed.Fast);
		// Weighted pick: roll lies in [0, 99.999) and each weight is subtracted in order until the
		// roll goes negative. For example, roll 20 minus 8.4 and 8.5 leaves 3.1, and minus 8 gives
		// -4.9, so slot 2 wins. The table weights add up to 100, so every roll lands on a slot.
		roll = Random.Range(0f,99.999f);
		for (int i = 0; i < turnTableItem.Length; i++) {
			roll -= turnTableItem[i].weight;
			if (roll < 0) {
				rightIdx = i;
				break;
			}
		}
		// stopIdx is the slot halfway round from the prize. With 14 items and prize 3 it is
		// (3+7)%14 = 10. Reaching it ends the fast phase and leaves at least half a lap of
		// slowdown.
		stopIdx = (rightIdx + turnTableItem.Length/2) % turnTableItem.Length;
		interval = 0.2f;
		// interval drops to 0.15, 0.10 and then 0.05 over 1.5 s, and holds at 0.05 for 2 s more.
		for (int i = 0; i < 3; i++) {
			interval -= 0.05f;
			yield return new WaitForSeconds(0.5f);
		}
		yield return new WaitForSeconds(2);
		interval = 0.1f;
		findStop = true;
		// Update clears findStop on the frame idx equals stopIdx, and this loop polls for that
		// every frame.
		while (findStop) {
			yield return new WaitForEndOfFrame();			
		}
		lights.SetLightSpeed(ShowLights.ShineSpeed.Slow);
		showIt = true;
		// While showIt is true, each pass lengthens the step by 0.1 s, from 0.2 up to 0.8. Update
		// halts the wheel on the first frame that idx equals rightIdx.
		for (int i = 0; i < 7; i++) {
			interval += 0.1f;
			yield return new WaitForSeconds(interval);			
		}
	}
	
	public void SetLightSpeed(float f)
	{
		interval = f;
	}
	
	private void Update()
	{
		if (findStop) {
			if (idx == stopIdx) {
				findStop = false;
			}
		}
		
		// This check runs before the timing gate, so the wheel stops on the very frame the
		// selector reaches the prize. Setting enabled to false stops further steps until InitData
		// or Move turns the component back on.
		if (getOne && showIt && idx == rightIdx) {
			GetIt();
			enabled = false;
			lights.SetLightSpeed(ShowLights.ShineSpeed.Stop);
			return;
		}
		// nextTime is pushed interval seconds ahead on each step, so a shorter interval spins the
		// selector faster.
		if (Time.time > nextTime) {
			nextTime = Time.time + interval;
		} else {
			return;
		}
		if (!buyBt.isEnabled) {
			AudioManager.Instance.GetCoin();
		}
		idx = (idx + 1) % ts.Length;
		select.position = ts[idx].position;
	}
	
	private void GetIt()
	{
		// GetObjectWin reads these one-element arrays as the single reward to display.
		GetObjectWin.getSpriteName = new string[1];
		GetObjectWin.getSpriteNum = new int[1];
		GetObjectWin.getSpriteName[0] = turnTableItem[rightIdx].icon.spriteName;
		GetObjectWin.getSpriteNum[0] = turnTableItem[rightIdx].num;
		// Each DropN adds num to drop type N. Car05 also redraws its item after the car is
		// granted.
		switch (turnTableItem[rightIdx].gameitem) {
		case GameItem.Gems:
			PlayerData.Gem += turnTableItem[rightIdx].num;
			break;
		case GameItem.Coin:
			PlayerData.Coin += turnTableItem[rightIdx].num;
			break;
		case GameItem.Car05:
			PlayerData.BuyCar(CarName.Car05);
			turnTableItem[rightIdx].ShowReward();
			FlurryManager.LotteryCar05();
			break;
		case GameItem.Drop2:
			PlayerData.AddDrop(2, turnTableItem[rightIdx].num);
			break;
		case GameItem.Drop3:
			PlayerData.AddDrop(3, turnTableItem[rightIdx].num);
			break;
		case GameItem.Drop4:
			PlayerData.AddDrop(4, turnTableItem[rightIdx].num);
			break;
		case GameItem.Drop5:
			PlayerData.AddDrop(5, turnTableItem[rightIdx].num);
			break;
		case GameItem.Drop6:
			PlayerData.AddDrop(6, turnTableItem[rightIdx].num);
			break;
		case GameItem.Drop7:
			PlayerData.AddDrop(7, turnTableItem[rightIdx].num);
			break;
		case GameItem.Drop8:
			PlayerData.AddDrop(8, turnTableItem[rightIdx].num);
			break;
		case GameItem.Drop9:
			PlayerData.AddDrop(9, turnTableItem[rightIdx].num);
			break;
		case GameItem.Drop10:
			PlayerData.AddDrop(10, turnTableItem[rightIdx].num);
			break;
		case GameItem.Drop11:
			PlayerData.AddDrop(11, turnTableItem[rightIdx].num);
			break;
		case GameItem.Drop12:
			PlayerData.AddDrop(12, turnTableItem[rightIdx].num);
			break;
		}
		// Re-enabling buyBt lets escape and Close work again, and ChangePrice sets the next spin's
		// cost.
		buyBt.isEnabled = true;
		turntableBuyBt.ChangePrice();
		// The result popup opens after 0.5 s and InitData runs 0.05 s later, restoring the slow
		// lights and the price label.
		Invoke("ShowObject", 0.5f);
		Invoke("InitData", 0.55f);
	}
	
	private void ShowObject()
	{
		UIManager.Instance.ShowPopup2(WindowName.GetObjectWin);
	}
}
