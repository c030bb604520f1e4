/// <summary>
/// Three quality levels with explicit values, from Low at 0 to High at 2.
/// </summary>
public enum CarQuality{
	High = 2,
	Medium = 1,
	Low = 0
}
