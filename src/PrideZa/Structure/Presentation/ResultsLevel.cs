namespace PrideZa.Structure.Presentation
{
	/// <summary>
	/// Where concrete results are shown: on the whole member or on its cross-sections.
	/// </summary>
	public enum ResultsLevel
	{
		Member,
		Cross,
	}
}
