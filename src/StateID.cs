/// <summary>
/// 状态
/// </summary>
public enum StateID
{
	/// <summary>
	/// Zero is reserved for no state, so a default StateID is invalid.
	/// </summary>
	NullStateID = 0,//无状态
	Ready = 1,		//准备
	Drive = 2,		//驾驶
}
