namespace CI.Geometry2D
{
	/// <summary>The plane of 3D space a 2D drawing lies in, named by the 3D axes its x and y run along.</summary>
	public enum Projection2D
	{
		XY,
		XZ,
		YZ,
		ZY,
	}
}
