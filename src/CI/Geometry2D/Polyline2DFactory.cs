namespace CI.Geometry2D
{
	/// <summary>Creates 2D polylines.</summary>
	public static class Polyline2DFactory
	{
		/// <summary>A new empty polyline.</summary>
		public static PolyLine2D CreatePolyline() => new PolyLine2D();
	}
}
