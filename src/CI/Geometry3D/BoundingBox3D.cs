using System;

namespace CI.Geometry3D
{
	/// <summary>An axis-aligned box holding a set of points.</summary>
	[Serializable]
	public class BoundingBox3D
	{
		public BoundingBox3D()
		{
			MinimumValue = new Point3D(double.MaxValue, double.MaxValue, double.MaxValue);
			MaximumValue = new Point3D(double.MinValue, double.MinValue, double.MinValue);
		}

		public BoundingBox3D(BoundingBox3D source)
		{
			MinimumValue = new Point3D(source.MinimumValue);
			MaximumValue = new Point3D(source.MaximumValue);
			ReserveValue = source.ReserveValue;
		}

		/// <summary>The corner with the least coordinates.</summary>
		public Point3D MinimumValue { get; set; }

		/// <summary>The corner with the greatest coordinates.</summary>
		public Point3D MaximumValue { get; set; }

		/// <summary>Size along X.</summary>
		public double Length => MaximumValue.X - MinimumValue.X;

		/// <summary>Size along Y.</summary>
		public double Width => MaximumValue.Y - MinimumValue.Y;

		/// <summary>Size along Z.</summary>
		public double Height => MaximumValue.Z - MinimumValue.Z;

		public double SizeX() => Length;

		public double SizeY() => Width;

		public double SizeZ() => Height;

		public double GetXLength() => Length;

		public double GetYLength() => Width;

		public double GetZLength() => Height;

		/// <summary>Grows the box to hold <paramref name="point"/>.</summary>
		public void Inflate(IPoint3D point)
		{
			double r = ReserveValue;
			MinimumValue = new Point3D(System.Math.Min(MinimumValue.X, point.X - r), System.Math.Min(MinimumValue.Y, point.Y - r), System.Math.Min(MinimumValue.Z, point.Z - r));
			MaximumValue = new Point3D(System.Math.Max(MaximumValue.X, point.X + r), System.Math.Max(MaximumValue.Y, point.Y + r), System.Math.Max(MaximumValue.Z, point.Z + r));
		}

		/// <summary>Grows the box to hold <paramref name="point"/>.</summary>
		public void Inflate(ref System.Windows.Media.Media3D.Point3D point) => Inflate(new Point3D(point.X, point.Y, point.Z));

		/// <summary>Grows the box to hold <paramref name="point"/>.</summary>
		public void Inflate(System.Windows.Media.Media3D.Point3D point) => Inflate(ref point);

		/// <summary>-1 when <paramref name="point"/> lies outside the box, 0 on its boundary, 1 inside.</summary>
		public int IsPointInside(System.Windows.Media.Media3D.Point3D point) => IsPointInside(new Point3D(point.X, point.Y, point.Z));

		/// <summary>-1 when <paramref name="point"/> lies outside the box, 0 on its boundary, 1 inside.</summary>
		public int IsPointInside(IPoint3D point)
		{
			if (point.X < MinimumValue.X || point.X > MaximumValue.X || point.Y < MinimumValue.Y || point.Y > MaximumValue.Y || point.Z < MinimumValue.Z || point.Z > MaximumValue.Z)
			{
				return -1;
			}

			return point.X == MinimumValue.X || point.X == MaximumValue.X || point.Y == MinimumValue.Y || point.Y == MaximumValue.Y || point.Z == MinimumValue.Z || point.Z == MaximumValue.Z ? 0 : 1;
		}

		/// <summary>Grows the box to hold <paramref name="other"/> (an empty box adds nothing).</summary>
		public void Add(BoundingBox3D other)
		{
			if (other == null || other.MinimumValue.X > other.MaximumValue.X)
			{
				return;
			}

			MinimumValue = new Point3D(System.Math.Min(MinimumValue.X, other.MinimumValue.X), System.Math.Min(MinimumValue.Y, other.MinimumValue.Y), System.Math.Min(MinimumValue.Z, other.MinimumValue.Z));
			MaximumValue = new Point3D(System.Math.Max(MaximumValue.X, other.MaximumValue.X), System.Math.Max(MaximumValue.Y, other.MaximumValue.Y), System.Math.Max(MaximumValue.Z, other.MaximumValue.Z));
		}

		/// <summary>Margin added around every point the box takes in, in each direction.</summary>
		public double ReserveValue { get; set; }

		/// <summary>Grows the box to hold <paramref name="point"/>.</summary>
		public void UpdateBoundary(IPoint3D point) => Inflate(point);

		public void Add(IPoint3D point) => Inflate(point);

		/// <summary>The corner with the greatest coordinates (<see cref="MaximumValue"/>).</summary>
		public Point3D UpperPoint => MaximumValue;

		/// <summary>The corner with the least coordinates (<see cref="MinimumValue"/>).</summary>
		public Point3D LowerPoint => MinimumValue;

		/// <summary>The middle of the box.</summary>
		public Point3D Center() => new Point3D((MinimumValue.X + MaximumValue.X) / 2, (MinimumValue.Y + MaximumValue.Y) / 2, (MinimumValue.Z + MaximumValue.Z) / 2);

		/// <summary>Grows the box to hold the points of <paramref name="polyline"/> (arcs by their start, middle and end).</summary>
		public void Inflate(IPolyLine3D polyline)
		{
			foreach (IPoint3D point in GeomOperation.GetPoints(polyline))
			{
				Inflate(point);
			}
		}
	}
}
