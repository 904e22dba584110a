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

		/// <summary>Grows the box to hold <paramref name="point"/>.</summary>
		public void Inflate(IPoint3D point)
		{
			MinimumValue = new Point3D(System.Math.Min(MinimumValue.X, point.X), System.Math.Min(MinimumValue.Y, point.Y), System.Math.Min(MinimumValue.Z, point.Z));
			MaximumValue = new Point3D(System.Math.Max(MaximumValue.X, point.X), System.Math.Max(MaximumValue.Y, point.Y), System.Math.Max(MaximumValue.Z, point.Z));
		}

		/// <summary>Grows the box to hold <paramref name="point"/>.</summary>
		public void UpdateBoundary(IPoint3D point) => Inflate(point);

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
