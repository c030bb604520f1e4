/// <summary>
/// 质量类型
/// </summary>
public enum Quality{
	/// <summary>
	/// Steps of 100 leave room to add levels between existing ones without renumbering.
	/// </summary>
	None = 0,		//无值
	Low = 100,		//低
	Medium = 200,	//中
	High = 300		//高
}
