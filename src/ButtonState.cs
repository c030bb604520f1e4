/// <summary>
/// Two button states, Normal and Actived, valued zero and one by order.
/// </summary>
public enum ButtonState{
	Normal,
	Actived
}
