using System;

namespace CI.Geometry3D
{
	/// <summary>The local coordinate system of a member given by a point that lies in one of its coordinate planes.</summary>
	[Serializable]
	public class CoordSystemByPoint
	{
		public CoordSystemByPoint(Point3D point, Plane inPlane)
		{
			Point = point;
			InPlane = inPlane;
		}

		public Point3D Point { get; set; }

		public Plane InPlane { get; set; }

		/// <summary>The system at <paramref name="begin"/> whose X axis runs to <paramref name="end"/> and whose <see cref="InPlane"/> plane holds <see cref="Point"/>
		/// (for ZX the Z axis leans to the point; for XY and YZ the Y axis does).</summary>
		public Matrix44 GetCoordinateSystemMatrix(IPoint3D begin, IPoint3D end)
		{
			Vector3D axisX = GeomOperation.Subtract(end, begin).Normalize;
			Vector3D toPoint = GeomOperation.Subtract(Point, begin);
			if (InPlane != Plane.ZX)
			{
				return new Matrix44(begin, axisX, toPoint);
			}

			Vector3D axisY = (toPoint * axisX).Normalize;
			return new Matrix44(begin, axisX, axisY, axisX * axisY);
		}
	}
}
