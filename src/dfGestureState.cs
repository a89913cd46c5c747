/// <summary>
/// Gesture lifecycle states stored as ints, from None at 0 to Failed at 6.
/// </summary>
public enum dfGestureState : int
{

	None = 0,

	Possible = 1,
	
	Began = 2,

	Changed = 3,

	Ended = 4,

	Cancelled = 5,

	Failed = 6,
	
}
