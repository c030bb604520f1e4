/// <summary>
/// 状态转换
/// </summary>
public enum Transition
{
	/// <summary>
	/// NullTransition is 0, the default when no transition is set.
	/// </summary>
	NullTransition,		//没有
	StartRacing,		//开始比赛
	FinishRacing,        //比赛结束
}
