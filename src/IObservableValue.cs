/// <summary>
/// Allows you to observe whether the value of a managed data item has changed
/// and compare against the prior value of the data item
/// </summary>
public interface IObservableValue
{

	/// <summary>
	/// Gets the current value of the represented data item
	/// </summary>
	object Value { get; }

	/// <summary>
	/// Gets whether the value of the data item has changed between
	/// <see cref="IObserveValue.Update"/> calls
	/// </summary>
	bool HasChanged { get; }

}
