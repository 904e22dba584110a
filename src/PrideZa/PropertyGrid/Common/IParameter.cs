namespace PrideZa.PropertyGrid.Common
{
	/// <summary>
	/// A parameter key of a property of the grid, without its value type: what a list of
	/// parameters with values of different types (a key and its value) is made of.
	/// </summary>
	public interface IParameter
	{
		string Name { get; }
	}
}
