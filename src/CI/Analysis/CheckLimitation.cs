namespace CI.Analysis
{
	/// <summary>Which bounds of a checked range limit the value.</summary>
	public enum CheckLimitation
	{
		None,
		Lower,
		Upper,
		Both,
	}
}
