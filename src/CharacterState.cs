/// <summary>
/// Three character states, Hello, MJ and Stand, valued 0 to 2 by order.
/// </summary>
public enum CharacterState{
	Hello,
	MJ,
	Stand
}
