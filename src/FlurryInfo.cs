/// <summary>
/// Names twelve event kinds, valued 0 to 11 in declaration order.
/// </summary>
public enum FlurryInfo{
	PlayLevel,
	LevelSuccess,
	LevelFailed,
	LevelRetry,
	Level3Star,
	Buy,
	Lottery,
	TutorialPass,
	CoinGemBuy,
	GetCharacter,
	GetCar,
	CarUpdate
}
