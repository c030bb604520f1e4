/// <summary>
/// These are the car messages sent before a race starts.
/// </summary>
public enum CarMessageType {
	Ready,
	Go
}
