/// <summary>
/// 轮子位置
/// </summary>
public enum WheelPos
{
	/// <summary>
	/// Front wheels are 0 and 1, rear wheels are 2 and 3.
	/// </summary>
	FRONT_LEFT,			//前左
	FRONT_RIGHT,		//前右
	REAR_LEFT,			//后左
	REAR_RIGHT,			//后右
}
