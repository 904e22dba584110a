using System;

namespace CI.Geometry3D
{
	/// <summary>A local coordinate system: origin and three unit axes; transforms between it and the global system.</summary>
	[Serializable]
	public class Matrix44 : IMatrix44
	{
		public Matrix44()
		{
			Origin = new Point3D();
			AxisX = new Vector3D(1, 0, 0);
			AxisY = new Vector3D(0, 1, 0);
			AxisZ = new Vector3D(0, 0, 1);
		}

		public Matrix44(IMatrix44 source)
		{
			Origin = new Point3D(source.Origin);
			AxisX = new Vector3D(source.AxisX);
			AxisY = new Vector3D(source.AxisY);
			AxisZ = new Vector3D(source.AxisZ);
		}

		/// <summary>Creates the system whose X axis is along <paramref name="axisX"/> and whose XY plane holds <paramref name="vectorInXY"/>.</summary>
		public Matrix44(Vector3D axisX, Vector3D vectorInXY)
		{
			Origin = new Point3D();
			AxisX = GeomOperation.Normalize(axisX);
			AxisZ = GeomOperation.Normalize(GeomOperation.CrossProduct(AxisX, vectorInXY));
			AxisY = GeomOperation.CrossProduct(AxisZ, AxisX);
		}

		public Matrix44(Point3D origin, Vector3D axisX, Vector3D axisY, Vector3D axisZ)
		{
			Origin = new Point3D(origin);
			AxisX = new Vector3D(axisX);
			AxisY = new Vector3D(axisY);
			AxisZ = new Vector3D(axisZ);
		}

		public Point3D Origin { get; set; }

		public Vector3D AxisX { get; set; }

		public Vector3D AxisY { get; set; }

		public Vector3D AxisZ { get; set; }

		/// <summary>Coordinates of a global point in this system.</summary>
		public Point3D TransformToLCS(IPoint3D point)
		{
			double dx = point.X - Origin.X, dy = point.Y - Origin.Y, dz = point.Z - Origin.Z;
			return new Point3D(
				dx * AxisX.DirectionX + dy * AxisX.DirectionY + dz * AxisX.DirectionZ,
				dx * AxisY.DirectionX + dy * AxisY.DirectionY + dz * AxisY.DirectionZ,
				dx * AxisZ.DirectionX + dy * AxisZ.DirectionY + dz * AxisZ.DirectionZ);
		}

		/// <summary>Global coordinates of a point given in this system.</summary>
		public Point3D TransformToGCS(IPoint3D point)
		{
			return new Point3D(
				Origin.X + point.X * AxisX.DirectionX + point.Y * AxisY.DirectionX + point.Z * AxisZ.DirectionX,
				Origin.Y + point.X * AxisX.DirectionY + point.Y * AxisY.DirectionY + point.Z * AxisZ.DirectionY,
				Origin.Z + point.X * AxisX.DirectionZ + point.Y * AxisY.DirectionZ + point.Z * AxisZ.DirectionZ);
		}

		/// <summary>Components of a global vector in this system.</summary>
		public Vector3D TransformToLCS(Vector3D v)
		{
			return new Vector3D(GeomOperation.DotProduct(v, AxisX), GeomOperation.DotProduct(v, AxisY), GeomOperation.DotProduct(v, AxisZ));
		}

		/// <summary>Global components of a vector given in this system.</summary>
		public Vector3D TransformToGCS(Vector3D v)
		{
			return AxisX * v.DirectionX + AxisY * v.DirectionY + AxisZ * v.DirectionZ;
		}
	}
}
