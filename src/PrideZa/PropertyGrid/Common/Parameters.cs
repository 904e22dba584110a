namespace PrideZa.PropertyGrid.Common
{
	/// <summary>
	/// General parameters of a property of the grid.
	/// </summary>
	public static class Parameters
	{
		/// <summary>The section of the grid the property is listed under.</summary>
		public static readonly ParameterKey<string> Section = new ParameterKey<string>(nameof(Section));
	}
}
