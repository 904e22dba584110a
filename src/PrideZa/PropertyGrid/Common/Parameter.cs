namespace PrideZa.PropertyGrid.Common
{
	/// <summary>A parameter of a property of the grid, known by its name; read and set through <see cref="PropertyParameters"/> as any <see cref="ParameterKey{T}"/>.</summary>
	public class Parameter<T> : ParameterKey<T>
	{
		public Parameter(string name)
			: base(name)
		{
		}
	}
}
