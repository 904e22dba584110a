using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.Mutators
{
	/// <summary>
	/// What a mutator of a property-grid resource asks to change after the grid opens or its values
	/// are set: the parameter values to give every property of the grid.
	/// </summary>
	public interface IPropertyMutatorOutput
	{
		/// <summary>The parameters to be set on all properties, with their values.</summary>
		PropertyParameters AllProperties { get; }
	}
}
