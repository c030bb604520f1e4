namespace AnimationOrTween {
	/// <summary>
	/// 激活条件
	/// </summary>
	public enum EnableCondition {
		/// <summary>
		/// Zero means a disabled target stays disabled.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
