namespace PrideZa.PropertyGrid.Creator
{
	/// <summary>
	/// The store of the property grids set up so far, handed to each resource while it sets up its grid.
	/// </summary>
	public interface IPropertyGridRepository
	{
	}
}
