namespace PrideZa.PropertyGrid.Common
{
	/// <summary>
	/// Parameters of how a value is shown in the grid.
	/// </summary>
	public static class PresentationParameters
	{
		/// <summary>Significant digits of a number shown.</summary>
		public static readonly ParameterKey<int> DecimalDigits = new ParameterKey<int>(nameof(DecimalDigits));
	}
}
