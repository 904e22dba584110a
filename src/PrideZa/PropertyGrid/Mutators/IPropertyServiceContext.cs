using System.Collections.Generic;

namespace PrideZa.PropertyGrid.Mutators
{
	/// <summary>
	/// What a mutator of a property-grid resource sees when it runs: the objects the grid shows.
	/// </summary>
	public interface IPropertyServiceContext
	{
		/// <summary>The objects of the grid (the whole selection) that are of type T.</summary>
		IEnumerable<T> GetObjects<T>();
	}
}
