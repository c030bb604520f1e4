namespace AnimationOrTween {
	/// <summary>
	/// 播放方向
	/// </summary>
	public enum Direction {
		/// <summary>
		/// 反向
		/// </summary>
		Reverse = -1,

		/// <summary>
		/// 根据当前已播放情况作出相反操作，比如当前是向前播放，设为此选项则变为向反方向播放
		/// </summary>
		Toggle = 0,

		/// <summary>
		/// 正向
		/// </summary>
		Forward = 1,
	}
}
