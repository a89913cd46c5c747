/// <summary>
/// Enumerate the possible combinations relevant to the <see cref="dfDragEventArgs"/> class
/// The <see cref="None"/> state is never possible as a result of a drag and drop operation
/// </summary>
public enum dfDragDropState
{
	/// <summary>
	/// None (0) is the default of a fresh value, not a drag result.
	/// </summary>
	None = 0,
	Dragging = 1,
	Dropped = 2,
	Denied = 3,
	Cancelled = 4, // <-- when dropping the object outside a dfControl
	CancelledNoTarget = 5 // <-- when dropping the object on a dfControl that does not process it
}
