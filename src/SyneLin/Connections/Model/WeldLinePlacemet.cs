namespace SyneLin.Connections.Model
{
	/// <summary>Where a weld line lies against the welded parts (spelled as its callers spell it).</summary>
	public enum WeldLinePlacemet
	{
		Center,
		Eccentric,
		Custom,
		External,
		AtEdge,
		OnEdge,
		Outline,
		Top,
		Bottom,
		Both,
		AdditionalWeldLine,
		InterruptedAndAlternate,
		JL35_CenterLine,
		WeldLinePlacemetIn3D,
		LongitudinalWelds,
		Outside_Left_Flange,
		Tube,
		TubeHalfLength,
		TubeHalfLength_WithMiter,
	}
}
