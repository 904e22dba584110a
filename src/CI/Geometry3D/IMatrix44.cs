namespace CI.Geometry3D
{
	/// <summary>A local coordinate system: origin and three unit axes (the columns of a 4x4 transformation from local to global).</summary>
	public interface IMatrix44
	{
		IPoint3D Origin { get; set; }

		Vector3D AxisX { get; set; }

		Vector3D AxisY { get; set; }

		Vector3D AxisZ { get; set; }

		/// <summary>Coordinates of a global point in this system.</summary>
		Point3D TransformToLCS(IPoint3D point);

		/// <summary>Global coordinates of a point given in this system.</summary>
		Point3D TransformToGCS(IPoint3D point);

		/// <summary>Components of a global vector in this system.</summary>
		Vector3D TransformToLCS(Vector3D vector);

		/// <summary>Global components of a vector given in this system.</summary>
		Vector3D TransformToGCS(Vector3D vector);

		/// <summary>Maps a local point to global coordinates (as <see cref="TransformToGCS(IPoint3D)"/>).</summary>
		IPoint3D Transform(IPoint3D point);

		/// <summary>Maps a local vector to global components.</summary>
		Vector3D Transform(Vector3D vector);

		/// <summary>Maps a local point to global coordinates.</summary>
		IPoint3D Multiply(IPoint3D point);

		/// <summary>True when the axes are the global ones and, with <paramref name="withTranslation"/>, the origin is the global origin.</summary>
		bool IsIdentity(bool withTranslation);

		/// <summary>Column <paramref name="index"/> of the 4x4 matrix: the axes X, Y, Z (0 to 2) and the origin (3).</summary>
		Vector3D GetColumn(int index);
	}
}
