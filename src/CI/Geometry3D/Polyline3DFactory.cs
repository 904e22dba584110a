namespace CI.Geometry3D
{
	/// <summary>Creates 3D polylines.</summary>
	public static class Polyline3DFactory
	{
		/// <summary>A new empty polyline.</summary>
		public static PolyLine3D CreatePolyLine() => new PolyLine3D();
	}
}
