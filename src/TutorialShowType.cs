/// <summary>
/// 引导展示状态
/// </summary>
public enum TutorialShowType
{
	/// <summary>
	/// All values are explicit and run 0 to 16 with no gaps.
	/// </summary>
	ShowLine = 0,              //展示地图
	ShowSteeringType = 1,      //展示控制方式
	ShowCarMove = 2,
	ShowSteer = 3,             //第一赛段介绍功能作用（3D动画）
	ShowBrake = 4,             //第二赛段介绍功能作用（3D动画）

	ShowCar = 5,               //介绍我方载具，引出后续的载具更新教学（2D动画）
								//介绍性能：速度，数量
	ShowCarUpdateInfo = 6,		//介绍载具属性

	ShowLevelUp = 7,            //点击升级按钮（手指引导）:升一个按钮（1 - > 2 > 3）

	ShowAddDrop = 8,            //点击掉落物加入至可升级状态（手指引导）:总共升级个按钮

	/// <summary>
	/// Value 9 sits between the car-upgrade steps and the prop steps.
	/// </summary>
	JumpLv2 = 9,				//JumpNumber

	ShowStartProp = 10,         //介绍起始道具（3D动画）

	ShowLeftProp = 11,			//1. 结果界面中，介绍左侧道具
	ShowRightProp = 12,
	ShowBossLine = 13,			//2. 跑完道路，进入BOSS地图界面（2D动画）
	ShowBigBossLine = 14,		//跑完道路，展示跑道挑战
	ShowNormalLine = 15,

	/// <summary>
	/// GameStart is the highest value, 16, and comes after every show step.
	/// </summary>
	GameStart = 16,				//开始游戏
}
/// <summary>
/// 教程类型
/// </summary>
public enum TutorialType
{
	/// <summary>
	/// Implicit values from 0; Move is the default.
	/// </summary>
	Move,
	CarUpdate,
	StartProp,
	Boss,
	Coin,
	Knockout
}
