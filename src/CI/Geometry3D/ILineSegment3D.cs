namespace CI.Geometry3D
{
	/// <summary>A straight segment in 3D.</summary>
	public interface ILineSegment3D : ISegment3D
	{
		/// <summary>The infinite line through the start point towards the end point.</summary>
		StraightLine AsStraightLine();
	}
}
