/// <summary>
/// 地形类型
/// </summary>
public enum TerrainType
{
	/// <summary>
	/// Implicit values from 0; order matters wherever these are stored as numbers.
	/// </summary>
	LightSand,          //淡泞泥土 只在沙池出现
	GreySand,			//灰污泥土
	Grass,				//草地
	Rock,				//石头
	Ice					//冰面
}
