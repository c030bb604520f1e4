/// <summary>
/// Two control modes, Touch and Acceleration, valued zero and one by order.
/// </summary>
public enum ControlType{
	Touch,
	Acceleration
}
