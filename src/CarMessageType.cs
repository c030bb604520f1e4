/// <summary>
/// These are the car messages: Ready and Go before a race starts, FinishRacing when a car finishes.
/// </summary>
public enum CarMessageType {
	Ready,
	Go,
	FinishRacing
}
