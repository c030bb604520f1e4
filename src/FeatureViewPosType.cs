/// <summary>
/// Three view positions, bottom middle, bottom left and up middle, valued 0 to 2.
/// </summary>
public enum FeatureViewPosType{
	BOTTOM_MIDDLE,
	BOTTOM_LEFT,
	UP_MIDDLE
}
