namespace AnimationOrTween {
	/// <summary>
	/// 禁用条件
	/// </summary>
	public enum DisableCondition {
		/// <summary>
		/// 反向播放后禁用
		/// </summary>
		DisableAfterReverse = -1,

		/// <summary>
		/// 不禁用
		/// </summary>
		DoNotDisable = 0,

		/// <summary>
		/// 正向播放后禁用
		/// </summary>
		DisableAfterForward = 1,
	}
}
