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

		public double DirectionX { get; set; }

		public double DirectionY { get; set; }

		public double DirectionZ { get; set; }

		public double Magnitude => Math.Sqrt(DirectionX * DirectionX + DirectionY * DirectionY + DirectionZ * DirectionZ);

		public static Vector3D operator +(Vector3D a, Vector3D b) => new Vector3D(a.DirectionX + b.DirectionX, a.DirectionY + b.DirectionY, a.DirectionZ + b.DirectionZ);

		public static Vector3D operator -(Vector3D a, Vector3D b) => new Vector3D(a.DirectionX - b.DirectionX, a.DirectionY - b.DirectionY, a.DirectionZ - b.DirectionZ);

		public static Vector3D operator -(Vector3D a) => new Vector3D(-a.DirectionX, -a.DirectionY, -a.DirectionZ);

		public static Vector3D operator *(Vector3D a, double k) => new Vector3D(a.DirectionX * k, a.DirectionY * k, a.DirectionZ * k);

		public static Vector3D operator *(double k, Vector3D a) => a * k;

		public static Vector3D operator /(Vector3D a, double k) => new Vector3D(a.DirectionX / k, a.DirectionY / k, a.DirectionZ / k);

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}; {1}; {2}]", DirectionX, DirectionY, DirectionZ);
		}
	}
}
