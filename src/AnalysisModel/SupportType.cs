namespace AnalysisModel
{
	/// <summary>Kind of a single point constraint: rigid, or soft (elastic).</summary>
	public enum SupportType
	{
		Hard,
		Soft,
	}
}
