namespace CI.Geometry3D
{
	/// <summary>A circular arc in 3D given by its start, a point on the arc and its end.</summary>
	public interface IArcSegment3D : ISegment3D
	{
		IPoint3D IntermedPoint { get; set; }
	}
}
