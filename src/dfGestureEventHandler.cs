/// <summary>
/// Callback type that receives a gesture, limited to dfGestureBase types.
/// </summary>
public delegate void dfGestureEventHandler<T>( T gesture ) where T : dfGestureBase;
