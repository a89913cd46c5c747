/// <summary>
/// Result of an intersection test: None, Inside or Intersecting, numbered 0 to 2.
/// </summary>
public enum dfIntersectionType : int
{
	None,
	Inside,
	Intersecting
}
