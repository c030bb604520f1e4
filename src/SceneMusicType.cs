/// <summary>
/// 场景音乐
/// </summary>
public enum SceneMusicType {
	/// <summary>
	/// UI is 0 and is the default music type.
	/// </summary>
	UI,         //UI界面的
	Light,      //花花绿绿的地图
	Black,      //流程型的地图
}
