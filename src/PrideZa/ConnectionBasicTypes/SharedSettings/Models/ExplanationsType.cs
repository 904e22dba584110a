namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// How the report explains the checks: not at all, by formatted formulas, or by a summary only.
	/// </summary>
	public enum ExplanationsType
	{
		None,
		FormattedFormulas,
		OnlySummary,
	}
}
