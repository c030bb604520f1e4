/// <summary>
/// Six cars valued 0 to 5; Count equals 6, the number of cars.
/// </summary>
public enum CarName
{
	BeachCar = 0,
	Car02 = 1,
	Car03 = 2,
	Car04 = 3,
	Car05 = 4,
	Car06 = 5,
	
	Count = 6,
	
}
