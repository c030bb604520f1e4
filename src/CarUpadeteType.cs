/// <summary>
/// Five car stats in fixed order, valued 0 to 4: Acceleration, MaxSpeed, Handling, N2o, Weight.
/// </summary>
public enum CarUpadeteType{
	Acceleration,
	MaxSpeed,
	Handling,
	N2o,
	Weight,
}
