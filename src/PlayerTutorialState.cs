/// <summary>
/// 玩家教程状态
/// </summary>
public enum PlayerTutorialState {
	/// <summary>
	/// None is 0, so a fresh default value reads as not started.
	/// </summary>
	None,
	Level1,
	Finished,
}
