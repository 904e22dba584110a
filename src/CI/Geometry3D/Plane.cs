namespace CI.Geometry3D
{
	/// <summary>A coordinate plane of a coordinate system.</summary>
	public enum Plane
	{
		XY,
		YZ,
		ZX,
	}
}
