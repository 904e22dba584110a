using PrideZa.PropertyGrid.Builder;

namespace PrideZa.PropertyGrid.Creator
{
	/// <summary>
	/// Sets up shared parts of property grids (groups) that serve objects of any type.
	/// </summary>
	public interface IPropertyGridResource
	{
		void Setup(PGBuilder builder, IPropertyGridRepository repository);
	}
}
