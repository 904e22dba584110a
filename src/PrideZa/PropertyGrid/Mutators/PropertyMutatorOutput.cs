using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.Mutators
{
	/// <summary>
	/// The changes a mutator collects; a later call for the same parameter replaces the earlier value.
	/// </summary>
	public class PropertyMutatorOutput : IPropertyMutatorOutput
	{
		public PropertyParameters AllProperties { get; } = new PropertyParameters();

		/// <summary>Sets the parameter to the value on every property of the grid.</summary>
		public void ModifyAll<T>(ParameterKey<T> parameter, T value)
		{
			this.AllProperties.Set(parameter, value);
		}
	}
}
