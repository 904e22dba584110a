namespace PrideZa.PropertyGrid.Common
{
	/// <summary>
	/// The key of a parameter of a property of the grid, typed by the parameter's value.
	/// </summary>
	public class ParameterKey<T> : IParameter
	{
		public ParameterKey(string name)
		{
			this.Name = name;
		}

		public string Name { get; }

		public override string ToString() => this.Name;
	}
}
