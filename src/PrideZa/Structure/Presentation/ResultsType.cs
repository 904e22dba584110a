namespace PrideZa.Structure.Presentation
{
	/// <summary>
	/// Which results are shown: none, or the default results of the selected analysis.
	/// </summary>
	public enum ResultsType
	{
		None,
		Default,
	}
}
