using System;
using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
	/// <summary>A local coordinate system: origin and three unit axes; the 4x4 transformation from it to the global system.</summary>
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
			AxisX = axisX.Normalize;
			AxisZ = (AxisX * vectorInXY).Normalize;
			AxisY = AxisZ * AxisX;
		}

		/// <summary>Creates the system at <paramref name="origin"/> whose X axis is along <paramref name="axisX"/> and whose XY plane holds <paramref name="vectorInXY"/>.</summary>
		public Matrix44(IPoint3D origin, Vector3D axisX, Vector3D vectorInXY)
			: this(axisX, vectorInXY)
		{
			Origin = new Point3D(origin);
		}

		/// <summary>
		/// Creates the system at <paramref name="origin"/> with <paramref name="axis"/> as its Z axis (<paramref name="axisIsZ"/>)
		/// or its X axis; the other two axes are picked square to it.
		/// </summary>
		public Matrix44(IPoint3D origin, Vector3D axis, bool axisIsZ)
		{
			Origin = new Point3D(origin);
			Vector3D a = axis.Normalize;
			Vector3D b = ((System.Math.Abs(a.DirectionZ) < 0.9 ? new Vector3D(0, 0, 1) : new Vector3D(1, 0, 0)) * a).Normalize;
			AxisX = axisIsZ ? b : a;
			AxisY = axisIsZ ? a * b : b;
			AxisZ = AxisX * AxisY;
		}

		/// <summary>Creates the system at the global origin with the given axes.</summary>
		public Matrix44(Vector3D axisX, Vector3D axisY, Vector3D axisZ)
			: this(new Point3D(), axisX, axisY, axisZ)
		{
		}

		public Matrix44(WM.Point3D origin, Vector3D axisX, Vector3D axisY, Vector3D axisZ)
			: this(GeomOperation.ToIndoPoint3D(origin), axisX, axisY, axisZ)
		{
		}

		public Matrix44(IPoint3D origin, Vector3D axisX, Vector3D axisY, Vector3D axisZ)
		{
			Origin = new Point3D(origin);
			AxisX = new Vector3D(axisX);
			AxisY = new Vector3D(axisY);
			AxisZ = new Vector3D(axisZ);
		}

		/// <summary>The system at <paramref name="origin"/> whose X axis is along <paramref name="axisX"/> and whose XY plane holds <paramref name="vectorInXY"/>.</summary>
		public static Matrix44 Get3DTransformation(IPoint3D origin, Vector3D axisX, Vector3D vectorInXY) => new Matrix44(origin, axisX, vectorInXY);

		/// <summary>The system at <paramref name="origin"/> with the given axes.</summary>
		public static Matrix44 CreateFromPt3VectorAxes(IPoint3D origin, Vector3D axisX, Vector3D axisY, Vector3D axisZ) => new Matrix44(origin, axisX, axisY, axisZ);

		/// <summary>The transformation from the global system into the system at <paramref name="origin"/> with the given (orthonormal) axes: <c>m * p</c> gives the local coordinates of the global point p.</summary>
		public static Matrix44 CreateTransformationMatrix(IPoint3D origin, Vector3D axisX, Vector3D axisY, Vector3D axisZ)
		{
			var lcs = new Matrix44(origin, axisX, axisY, axisZ);
			return new Matrix44(lcs.TransformToLCS(new Point3D()), lcs.TransformToLCS(new Vector3D(1, 0, 0)), lcs.TransformToLCS(new Vector3D(0, 1, 0)), lcs.TransformToLCS(new Vector3D(0, 0, 1)));
		}

		public IPoint3D Origin { get; set; }

		private Vector3D axisX, axisY, axisZ;

		// Copies: a caller clears a component of an axis it reads to project it (LcsTransformations).
		public Vector3D AxisX { get => new Vector3D(axisX); set => axisX = value; }

		public Vector3D AxisY { get => new Vector3D(axisY); set => axisY = value; }

		public Vector3D AxisZ { get => new Vector3D(axisZ); set => axisZ = value; }

		public Point3D TransformToLCS(IPoint3D point)
		{
			var d = new Vector3D(point.X - Origin.X, point.Y - Origin.Y, point.Z - Origin.Z);
			return new Point3D(d | AxisX, d | AxisY, d | AxisZ);
		}

		public Point3D TransformToGCS(IPoint3D point)
		{
			return (Point3D)GeomOperation.Add(Origin, AxisX * point.X + AxisY * point.Y + AxisZ * point.Z);
		}

		public WM.Point3D TransformToLCS(WM.Point3D point) => TransformToLCS(GeomOperation.ToIndoPoint3D(point)).ToMediaPoint();

		public WM.Point3D TransformToGCS(WM.Point3D point) => TransformToGCS(GeomOperation.ToIndoPoint3D(point)).ToMediaPoint();

		public WM.Point3D Transform(WM.Point3D point) => TransformToGCS(point);

		public IPoint3D Collineation(IPoint3D point) => TransformToLCS(point);

		public Vector3D TransformToLCS(Vector3D v)
		{
			return new Vector3D(v | AxisX, v | AxisY, v | AxisZ);
		}

		public Vector3D TransformToGCS(Vector3D v)
		{
			return AxisX * v.DirectionX + AxisY * v.DirectionY + AxisZ * v.DirectionZ;
		}

		public IPoint3D Transform(IPoint3D point) => TransformToGCS(point);

		public Vector3D Transform(Vector3D vector) => TransformToGCS(vector);

		public IPoint3D Multiply(IPoint3D point) => TransformToGCS(point);

		public bool IsIdentity(bool withTranslation)
		{
			return (AxisX - new Vector3D(1, 0, 0)).Magnitude.IsZero() && (AxisY - new Vector3D(0, 1, 0)).Magnitude.IsZero() && (AxisZ - new Vector3D(0, 0, 1)).Magnitude.IsZero()
				&& (!withTranslation || GeomOperation.Distance(Origin, new Point3D()).IsZero());
		}

		public Vector3D GetColumn(int index)
		{
			switch (index)
			{
				case 0: return AxisX;
				case 1: return AxisY;
				case 2: return AxisZ;
				case 3: return new Vector3D(Origin.X, Origin.Y, Origin.Z);
				default: throw new ArgumentOutOfRangeException(nameof(index));
			}
		}

		/// <summary>Resets the system to the global one: origin at zero, unit axes.</summary>
		public void SetToIdentity()
		{
			Origin = new Point3D();
			AxisX = new Vector3D(1, 0, 0);
			AxisY = new Vector3D(0, 1, 0);
			AxisZ = new Vector3D(0, 0, 1);
		}

		/// <summary>Maps a local point to global coordinates.</summary>
		public IPoint3D TransformPoint(IPoint3D point) => TransformToGCS(point);

		/// <summary>Maps a global point to local coordinates.</summary>
		public IPoint3D InvertedTransform(IPoint3D point) => TransformToLCS(point);

		/// <summary>Maps a global point to local coordinates.</summary>
		public IPoint3D InvertedTransformPoint(IPoint3D point) => TransformToLCS(point);

		/// <summary>The local coordinates of a global point (solves Origin + x AxisX + y AxisY + z AxisZ = point; axes orthonormal).</summary>
		public IPoint3D Solve(IPoint3D point) => TransformToLCS(point);

		/// <summary>Maps every point of a local polyline to global coordinates, in place.</summary>
		public void Transform(IPolyLine3D polyline)
		{
			foreach (IPoint3D p in GeomOperation.GetPoints(polyline))
			{
				GeomOperation.CopyCoordinates(TransformToGCS(p), p);
			}
		}

		public void SetOrigin(WM.Point3D origin)
		{
			Origin = GeomOperation.ToIndoPoint3D(origin);
		}

		public void SetOrigin(IPoint3D origin)
		{
			Origin = new Point3D(origin);
		}

		public void SetOrigin(Vector3D origin)
		{
			Origin = new Point3D(origin.DirectionX, origin.DirectionY, origin.DirectionZ);
		}

		/// <summary>Moves the origin (the translation part) to <paramref name="origin"/>.</summary>
		public void SetTranslation(IPoint3D origin) => SetOrigin(origin);

		public void SetTranslation(WM.Point3D origin) => SetOrigin(origin);

		/// <summary>Moves the origin (the translation part) to the end of <paramref name="origin"/>.</summary>
		public void SetTranslation(Vector3D origin) => SetOrigin(origin);

		/// <summary>Turns the axes by <paramref name="angle"/> (radians, right hand) about <paramref name="axis"/>.</summary>
		public void Rotate(double angle, Vector3D axis)
		{
			AxisX = GeomOperation.Rotate(AxisX, axis, angle);
			AxisY = GeomOperation.Rotate(AxisY, axis, angle);
			AxisZ = GeomOperation.Rotate(AxisZ, axis, angle);
		}

		/// <summary>Turns the axes by <paramref name="angle"/> (radians, right hand) about the global <paramref name="axis"/>.</summary>
		public void Rotate(double angle, Axis axis) => Rotate(angle, axis == Axis.X ? new Vector3D(1, 0, 0) : axis == Axis.Y ? new Vector3D(0, 1, 0) : new Vector3D(0, 0, 1));

		public static Point3D operator *(Matrix44 m, IPoint3D p) => m.TransformToGCS(p);

		public static Point3D operator *(Matrix44 m, Point3D p) => m.TransformToGCS(p);

		public static Vector3D operator *(Matrix44 m, Vector3D v) => m.TransformToGCS(v);
	}
}
