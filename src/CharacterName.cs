/// <summary>
/// Six characters valued 0 to 5 by order; Count takes the value 6.
/// </summary>
public enum CharacterName
{
	Lighting,
	Suger,
	Lunel,
	Stark,
	Calhoun,
	Shylock,
	
	Count,
	
}
