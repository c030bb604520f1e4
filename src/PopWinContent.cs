/// <summary>
/// 弹窗类型
/// </summary>
public enum PopWinContent
{
	/// <summary>
	/// Implicit values from 0; appending keeps existing values unchanged.
	/// </summary>
	LackCoin,			//缺少金币
	LackGem,			//缺少钻石
	LackEnegy,			//缺少能量
	LackGift,			//缺少礼包
	LackCarItem,		//缺少全能车
	CoinLvCD,			//金币升级冷却
	Rate,				//评价游戏
}
