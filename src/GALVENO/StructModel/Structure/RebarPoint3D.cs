using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A point of the shape of a rebar, with the bar diameter at that point.
	/// </summary>
	public class RebarPoint3D : Point3D, IRebarPoint3D
	{
		public RebarPoint3D()
		{
		}

		public RebarPoint3D(double x, double y, double z)
			: base(x, y, z)
		{
		}

		public RebarPoint3D(double x, double y, double z, double diameter)
			: base(x, y, z)
		{
			Diameter = diameter;
		}

		public RebarPoint3D(IPoint3D source)
			: base(source)
		{
			if (source is RebarPoint3D rebarPoint)
			{
				Diameter = rebarPoint.Diameter;
				Weight = rebarPoint.Weight;
				BendingRadius = rebarPoint.BendingRadius;
				RelativePosition = rebarPoint.RelativePosition;
			}
		}

		/// <summary>Diameter of the bar at this point.</summary>
		public double Diameter { get; set; }

		/// <summary>The weight of the point, carried over to the points interpolated from it.</summary>
		public double Weight { get; set; }

		/// <summary>The radius the bar is bent with at this point.</summary>
		public double BendingRadius { get; set; }

		/// <summary>Relative position of the point along the path of the rebar.</summary>
		public double RelativePosition { get; set; }

		/// <summary>The X coordinate under its vector name.</summary>
		public double U { get => X; set => X = value; }

		/// <summary>The Y coordinate under its vector name.</summary>
		public double V { get => Y; set => Y = value; }

		/// <summary>The Z coordinate under its vector name.</summary>
		public double W { get => Z; set => Z = value; }

		/// <summary>The point itself when it is a rebar point, otherwise a rebar point at the same place.</summary>
		public static RebarPoint3D Cast(IPoint3D point)
		{
			if (point == null)
			{
				return null;
			}

			return point as RebarPoint3D ?? new RebarPoint3D(point);
		}

		/// <summary>Moves the point from the local system <paramref name="lcs"/> to global coordinates.</summary>
		public void TransformByMatrix(IMatrix44 lcs)
		{
			Point3D global = lcs.TransformToGCS(new Point3D(X, Y, Z));
			X = global.X;
			Y = global.Y;
			Z = global.Z;
		}

		/// <summary>Distance to another point.</summary>
		public double CalculateDistance(IPoint3D other)
		{
			double dx = other.X - X;
			double dy = other.Y - Y;
			double dz = other.Z - Z;
			return System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		public IRebarPoint3D CreateCopy()
		{
			return new RebarPoint3D(X, Y, Z, Diameter) { Weight = Weight, BendingRadius = BendingRadius, RelativePosition = RelativePosition };
		}

		public object Clone()
		{
			return CreateCopy();
		}
	}
}
