/// <summary>
/// Lists five button actived kinds, None through Function, valued 0 to 4 by order.
/// </summary>
public enum ButtonActivedType{
	None,
	ChangeScale,
	ChangeColor,
	Animated,
	Function,
}
