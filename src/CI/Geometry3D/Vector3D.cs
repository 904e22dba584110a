using System;

namespace CI.Geometry3D
{
	/// <summary>A direction (free vector) in 3D space.</summary>
	[Serializable]
	public class Vector3D
	{
		public Vector3D()
		{
		}

		public Vector3D(double x, double y, double z)
		{
			DirectionX = x;
			DirectionY = y;
			DirectionZ = z;
		}

		public Vector3D(Vector3D source)
			: this(source.DirectionX, source.DirectionY, source.DirectionZ)
		{
		}

		/// <summary>The position vector of a point.</summary>
		public Vector3D(IPoint3D point)
			: this(point.X, point.Y, point.Z)
		{
		}

		/// <summary>The vector <paramref name="to"/> - <paramref name="from"/>: callers pass the head first,
		/// as in (end, start) for the direction of a segment.</summary>
		public Vector3D(IPoint3D to, IPoint3D from)
			: this(to.X - from.X, to.Y - from.Y, to.Z - from.Z)
		{
		}

		public double DirectionX { get; set; }

		public double DirectionY { get; set; }

		public double DirectionZ { get; set; }

		public double X { get => DirectionX; set => DirectionX = value; }

		public double Y { get => DirectionY; set => DirectionY = value; }

		public double Z { get => DirectionZ; set => DirectionZ = value; }

		public double Magnitude => System.Math.Sqrt(DirectionX * DirectionX + DirectionY * DirectionY + DirectionZ * DirectionZ);

		/// <summary>The unit vector of this direction (this vector itself when it is zero).</summary>
		public Vector3D Normalize
		{
			get
			{
				double m = Magnitude;
				return m == 0 ? new Vector3D(this) : this / m;
			}
		}

		public double Length() => Magnitude;

		public Vector3D Multiply(double k) => this * k;

		public Vector3D Normalized() => Normalize;

		public Vector3D GetNormalized() => Normalize;

		public void Set(double x, double y, double z)
		{
			DirectionX = x;
			DirectionY = y;
			DirectionZ = z;
		}

		public void Set(Vector3D source) => Set(source.DirectionX, source.DirectionY, source.DirectionZ);

		public static double DotProduct(Vector3D a, Vector3D b) => a | b;

		public static double Dot(Vector3D a, Vector3D b) => a | b;

		public double Dot(Vector3D b) => this | b;

		public Vector3D Cross(Vector3D b) => this * b;

		public bool IsParallelTo(Vector3D b, double tolerance) => GeomOperation.IsParallel(this, b, tolerance);

		/// <summary>A new zero vector.</summary>
		public static Vector3D Zero => new Vector3D();

		public static Vector3D CrossProduct(Vector3D a, Vector3D b) => a * b;

		public static Vector3D operator +(Vector3D a, Vector3D b) => new Vector3D(a.DirectionX + b.DirectionX, a.DirectionY + b.DirectionY, a.DirectionZ + b.DirectionZ);

		public static Vector3D operator -(Vector3D a, Vector3D b) => new Vector3D(a.DirectionX - b.DirectionX, a.DirectionY - b.DirectionY, a.DirectionZ - b.DirectionZ);

		public static Vector3D operator -(Vector3D a) => new Vector3D(-a.DirectionX, -a.DirectionY, -a.DirectionZ);

		public static Vector3D operator *(Vector3D a, double k) => new Vector3D(a.DirectionX * k, a.DirectionY * k, a.DirectionZ * k);

		public static Vector3D operator *(double k, Vector3D a) => a * k;

		public static Vector3D operator /(Vector3D a, double k) => new Vector3D(a.DirectionX / k, a.DirectionY / k, a.DirectionZ / k);

		/// <summary>Cross product.</summary>
		public static Vector3D operator *(Vector3D a, Vector3D b) => new Vector3D(
			a.DirectionY * b.DirectionZ - a.DirectionZ * b.DirectionY,
			a.DirectionZ * b.DirectionX - a.DirectionX * b.DirectionZ,
			a.DirectionX * b.DirectionY - a.DirectionY * b.DirectionX);

		/// <summary>The point <paramref name="p"/> moved by <paramref name="v"/>.</summary>
		public static Point3D operator +(IPoint3D p, Vector3D v) => new Point3D(p.X + v.DirectionX, p.Y + v.DirectionY, p.Z + v.DirectionZ);

		public static explicit operator System.Windows.Media.Media3D.Vector3D(Vector3D v) => new System.Windows.Media.Media3D.Vector3D(v.DirectionX, v.DirectionY, v.DirectionZ);

		/// <summary>Dot product.</summary>
		public static double operator |(Vector3D a, Vector3D b) => a.DirectionX * b.DirectionX + a.DirectionY * b.DirectionY + a.DirectionZ * b.DirectionZ;

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}; {1}; {2}]", DirectionX, DirectionY, DirectionZ);
		}
	}
}
