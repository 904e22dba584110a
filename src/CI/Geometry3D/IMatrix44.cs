namespace CI.Geometry3D
{
	/// <summary>A local coordinate system: origin and three unit axes (rows of a 4x4 transformation).</summary>
	public interface IMatrix44
	{
		Point3D Origin { get; set; }

		Vector3D AxisX { get; set; }

		Vector3D AxisY { get; set; }

		Vector3D AxisZ { get; set; }
	}
}
