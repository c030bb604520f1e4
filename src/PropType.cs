//道具种类（称号，功能，攻击（给目标，给自己），功能
public enum PropType
{
	/// <summary>
	/// NULL is 0, so a default PropType means no item.
	/// </summary>
	NULL,
	SpeedUpItem,		//竞速飙速  功能
	InvincibleSpeedUp,	//无敌飙速  功能

	UFO,				//UFO       其他
	Lightning,			//闪电打击  攻击
	SeekerMissile,      //导弹      攻击
	Shield,				//护盾	    功能
	SimpleMissile,      //简单导弹  攻击
	Charm,				//魅力枪    攻击
	Ninjutsu,			//忍术	    功能
	Mine,				//地雷      攻击

	//***不是小组件子物体
	ink,				//油墨-附身就像撞墙上一样 攻击
	balloon,			//气球道具- 让后面那位车主跌到地面受到一定伤害  攻击
	banana,				//香蕉道具 -给人带来失足撞车的感觉 攻击
	roadBlock,			//道障    攻击
	robber,				//盗窃道具 --相当于偷东西 攻击
}
/// <summary>
/// 道具攻击方式
/// </summary>
public enum PropAttackType
{
	/// <summary>
	/// Only Front is given explicitly; FrontALL is 1, Player 2, AroundCars 3.
	/// </summary>
	Front = 0, //前扇形攻击
	FrontALL, //前扇形圆攻击& 范围攻击（圆）
	Player, //单道具攻击直线，多人PVP
	AroundCars	//围着炸 有正负距离的攻击 有半径(目前用在超级导弹)
}
