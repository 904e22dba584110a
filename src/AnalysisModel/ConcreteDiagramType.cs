namespace AnalysisModel
{
	/// <summary>Shape of the compression diagram of concrete, or its tension diagram (Tct).</summary>
	public enum ConcreteDiagramType
	{
		Rectangle,
		Rectangular = Rectangle,
		Inclined,
		Slant = Inclined,
		User,
		Tct,
	}
}
