namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Part of a cross-section a center-line segment is.
	/// </summary>
	public enum CenterLineSegmentType
	{
		Web,
		TopFlange,
		BottomFlange,
		Left,
		Right,
	}
}
