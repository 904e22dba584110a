namespace CI.Geometry3D
{
	/// <summary>Where a point or a line lies against a curve, a polygon, a region or a plane.</summary>
	public enum IntersectionResults
	{
		Undefined,
		NoIntersection,
		Intersection,
		IntersectionFound,
		IntersectionFull,
		Point,
		OverlapAtTheEnd,
		Inside,
		Contained,
		Coincide,
		OnEdge,
		ParallelBelongs,
		ParallelOutOfPlane,
	}
}
