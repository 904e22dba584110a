namespace CI.Geometry3D
{
	/// <summary>An axis of a coordinate system.</summary>
	public enum Axis
	{
		X,
		Y,
		Z,
	}
}
