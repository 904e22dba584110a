namespace PrideZa.PropertyGrid.Common
{
	/// <summary>
	/// Parameters of the state of a property of the grid that mutators change.
	/// </summary>
	public static class PropertyParameter
	{
		/// <summary>The property can't be edited.</summary>
		public static readonly ParameterKey<bool> IsReadOnly = new ParameterKey<bool>(nameof(IsReadOnly));
	}
}
