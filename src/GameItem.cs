/// <summary>
/// Implicit values follow declaration order, not the Drop numbers: Drop9 is 11 and Drop7 is 12.
/// </summary>
public enum GameItem{
	Coin,			//金币
	Gems,			//钻石
	Car05,          //抽奖车
	Drop1,          //掉落物1 沙漏:10min贩卖机的时间
	Drop2,			//掉落物2 沙漏:30min贩卖机的时间
	Drop3,			//掉落物3 沙漏:60min贩卖机的时间
	Drop4,			//掉落物4 钻石:30min贩卖机的时间
	Drop5,			//掉落物5 钻石:60min贩卖机的时间
	Drop6,			//掉落物6 钻石:120min贩卖机的时间
	Drop11,			//掉落物11 广告双倍
	Drop12,			//掉落物12 能量上限
	/// <summary>
	/// Drop9 sits after Drop12, so its value is 11, not 9.
	/// </summary>
	Drop9,			//掉落物9  金币:30min贩卖机的时间
	Drop7,			//掉落物7   
	Drop8,			//掉落物8 
	Drop10,			//掉落物10
}
