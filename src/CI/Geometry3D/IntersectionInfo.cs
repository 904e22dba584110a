namespace CI.Geometry3D
{
	/// <summary>How two lines, or a point and a polygon, meet.</summary>
	public enum IntersectionInfo
	{
		NoIntersection,
		Intersect,
		Intersection,
		TwoPoints,
		TwoLinesIntersectOnPoints,
		TwoLinesIntersectOutside,
		StartInStart,
		PointOnLine,
		PointInside,
	}
}
