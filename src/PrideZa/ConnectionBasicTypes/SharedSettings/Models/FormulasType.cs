namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// Which check values the report's formulas are given for: none, only the extreme ones, or all.
	/// </summary>
	public enum FormulasType
	{
		NoFormulas,
		OnlyExtremeValues,
		AllValues,
	}
}
