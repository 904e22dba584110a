namespace CI.Analysis
{
	/// <summary>Directions in which a check is evaluated.</summary>
	public enum TypeCheckDirection
	{
		All,
	}
}
