namespace CI.ApplicationSettings.PreDesign
{
	/// <summary>Which size of a fillet weld is given: the throat or the leg.</summary>
	public enum WeldSizeType
	{
		Normal,
		LegSize,
		throat,
		thiknessThroat,
	}
}
