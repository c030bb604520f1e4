/// <summary>
/// Lists three boss line kinds, Start, Win and Lose, valued 0 to 2.
/// </summary>
public enum BossLineType{
	Start,
	Win,
	Lose
}
