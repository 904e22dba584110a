using PrideZa.PropertyGrid.Builder;

namespace PrideZa.PropertyGrid.Creator
{
	/// <summary>
	/// Sets up the property grid of an object of type TRoot.
	/// </summary>
	public interface IPropertyGridResource<TRoot>
	{
		void Setup(PGBuilder<TRoot> builder, IPropertyGridRepository repository);
	}
}
