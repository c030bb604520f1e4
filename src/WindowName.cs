public enum WindowName{
	GameUI,
	Pause,
	Head,
	Setting,
	PlayWin,
	MainWin,
	SelectLevelWin,
	LevelInfoWin,
	RecordWin,
	RewardWin,
	Shop,
	CarData,
	CarUpdate,
	TrainingWin,
	TurnTableWin,
	PopupWin,
	SelectCharacterWin,
	DialogWin,
	GetObjectWin,
	SaleWin,
	GetSaleObj,
	ExitWin,
	BuyEnergy,
	BuyDouble,
	/// <summary>
	/// NULL and WindowCount come last so the real windows stay 0 to 23.
	/// </summary>
	NULL,
	/// <summary>
	/// WindowCount equals the number of members before it, 25, and can size arrays indexed by
	/// window.
	/// </summary>
	WindowCount
}
