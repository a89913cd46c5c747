/// <summary>
/// Defines the interface for data binding components that can respond to changes in the 
/// data source
/// </summary>
public interface IDataBindingComponent
{

	/// <summary>
	/// Bind starts responding to data source changes and Unbind stops it.
	/// </summary>
	void Bind();

	void Unbind();

}
