/// <summary>
/// Fill direction choices: Horizontal is 0 and Vertical is 1.
/// </summary>
public enum dfFillDirection : int
{
	
	Horizontal,
	Vertical,

}
