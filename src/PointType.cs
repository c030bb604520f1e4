/// <summary>
/// 坐标点类型
/// </summary>
public enum PointType
{
    /// <summary>
    /// Normal is 0 and acts as the default point type.
    /// </summary>
    Normal, // 路
    Sand,  //沙上
    Cliff  //悬崖 （所谓的Cliff其实是一种目标物，Cliff Y（Z）轴坐标比它左右的位置高）
}
