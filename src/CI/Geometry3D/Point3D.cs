using System;

namespace CI.Geometry3D
{
	/// <summary>A point in 3D space.</summary>
	[Serializable]
	public class Point3D : IPoint3D
	{
		public Point3D()
		{
		}

		public Point3D(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public Point3D(IPoint3D source)
		{
			X = source.X;
			Y = source.Y;
			Z = source.Z;
		}

		/// <summary>
		/// The point of the plane <paramref name="projection"/> names at the 2D <paramref name="point"/>,
		/// <paramref name="offset"/> along the third axis (as <see cref="CI.Geometry2D.IPolyLine2D.To3D"/> lays its vertices).
		/// </summary>
		public Point3D(System.Windows.Point point, CI.Geometry2D.Projection2D projection, double offset)
		{
			switch (projection)
			{
				case CI.Geometry2D.Projection2D.XZ: X = point.X; Y = offset; Z = point.Y; break;
				case CI.Geometry2D.Projection2D.YZ: X = offset; Y = point.X; Z = point.Y; break;
				case CI.Geometry2D.Projection2D.ZY: X = offset; Y = point.Y; Z = point.X; break;
				default: X = point.X; Y = point.Y; Z = offset; break;
			}
		}

		public double X { get; set; }

		public double Y { get; set; }

		public double Z { get; set; }

		public int Id { get; set; }

		/// <summary>True when every coordinate is a finite number.</summary>
		public bool IsValid() => !double.IsNaN(X) && !double.IsInfinity(X) && !double.IsNaN(Y) && !double.IsInfinity(Y) && !double.IsNaN(Z) && !double.IsInfinity(Z);

		/// <summary>Moves the point <paramref name="distance"/> along <paramref name="direction"/>.</summary>
		public void Move3D(Vector3D direction, double distance)
		{
			Vector3D d = direction.Normalize * distance;
			X += d.DirectionX;
			Y += d.DirectionY;
			Z += d.DirectionZ;
		}

		public static Point3D operator +(Point3D a, Point3D b)
		{
			return new Point3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
		}

		public static Vector3D operator -(Point3D a, Point3D b)
		{
			return new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		}

		public static Point3D operator +(Point3D p, Vector3D v)
		{
			return new Point3D(p.X + v.DirectionX, p.Y + v.DirectionY, p.Z + v.DirectionZ);
		}

		public static Point3D operator -(Point3D p, Vector3D v)
		{
			return new Point3D(p.X - v.DirectionX, p.Y - v.DirectionY, p.Z - v.DirectionZ);
		}

		public static explicit operator Point3D(System.Windows.Media.Media3D.Point3D p) => new Point3D(p.X, p.Y, p.Z);

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}; {1}; {2}]", X, Y, Z);
		}
	}
}
