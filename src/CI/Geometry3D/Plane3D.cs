using System;
using WM = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
	/// <summary>A plane: a point on it and its normal.</summary>
	[Serializable]
	public class Plane3D
	{
		public Plane3D()
		{
		}

		public Plane3D(WM.Point3D pointOnPlane, WM.Vector3D normalVector)
		{
			PointOnPlane = pointOnPlane;
			NormalVector = normalVector;
		}

		public Plane3D(Vector3D pointOnPlane, Vector3D normalVector)
			: this(new WM.Point3D(pointOnPlane.DirectionX, pointOnPlane.DirectionY, pointOnPlane.DirectionZ), GeomOperation.ToMediaVector(normalVector))
		{
		}

		/// <summary>The plane through three points (not in line): through <paramref name="first"/>, its normal (second - first) x (third - first).</summary>
		public Plane3D(WM.Point3D first, WM.Point3D second, WM.Point3D third)
			: this(first, WM.Vector3D.CrossProduct(second - first, third - first))
		{
		}

		public WM.Point3D PointOnPlane { get; set; }

		public WM.Vector3D NormalVector { get; set; }

		public WM.Vector3D Normal { get => NormalVector; set => NormalVector = value; }

		public static Plane3D CreateByPointAndNormal(WM.Point3D point, WM.Vector3D normal) => new Plane3D(point, normal);

		public WM.Point3D GetPoint() => PointOnPlane;

		public WM.Vector3D GetNormal() => NormalVector;

		public void SetPoint(WM.Point3D point) => PointOnPlane = point;

		public void SetNormal(WM.Vector3D normal) => NormalVector = normal;

		/// <summary>The parallel plane moved by <paramref name="offset"/> along the normal.</summary>
		public Plane3D GetOffsetPlane(double offset)
		{
			var n = NormalVector;
			n.Normalize();
			return new Plane3D(PointOnPlane + offset * n, NormalVector);
		}

		/// <summary>Distance of <paramref name="point"/> from the plane, positive on the side the normal points to.</summary>
		public double GetSignedDistance(IPoint3D point)
		{
			var n = NormalVector;
			n.Normalize();
			return WM.Vector3D.DotProduct(n, new WM.Point3D(point.X, point.Y, point.Z) - PointOnPlane);
		}

		/// <summary>Signed distance of <paramref name="point"/> from the plane.</summary>
		public double GetDistance(IPoint3D point) => GetSignedDistance(point);

		/// <summary>The point where <paramref name="line"/> meets the plane (NaN coordinates when parallel).</summary>
		public WM.Point3D Intersection(ref StraightLine line) => Intersection(this, ref line);

		public WM.Point3D GetIntersection(ref StraightLine line) => Intersection(this, ref line);

		/// <summary>The point where the line through <paramref name="point"/> along <paramref name="direction"/> meets the plane.</summary>
		public WM.Point3D GetIntersection(WM.Point3D point, WM.Vector3D direction)
		{
			var line = new StraightLine(ref point, ref direction);
			return Intersection(this, ref line);
		}

		/// <summary>The point of the plane nearest to <paramref name="line"/>: where the line meets the plane, or the foot of the line's point when the line is parallel to it.</summary>
		public WM.Point3D GetNearestPointOn(ref StraightLine line)
		{
			WM.Point3D p = Intersection(this, ref line);
			if (!GeomOperation.IsNaN(p))
			{
				return p;
			}

			var n = NormalVector;
			n.Normalize();
			return line.Point - WM.Vector3D.DotProduct(n, line.Point - PointOnPlane) * n;
		}

		public static WM.Point3D Intersection(Plane3D plane, ref StraightLine line)
		{
			double denominator = WM.Vector3D.DotProduct(plane.NormalVector, line.Direction);
			if (System.Math.Abs(denominator) < 1e-12)
			{
				return new WM.Point3D(double.NaN, double.NaN, double.NaN);
			}

			double t = WM.Vector3D.DotProduct(plane.NormalVector, plane.PointOnPlane - line.Point) / denominator;
			return line.Point + t * line.Direction;
		}

		/// <summary>
		/// The line where planes <paramref name="first"/> and <paramref name="second"/> meet: <paramref name="point"/> on it
		/// and its <paramref name="direction"/> (first normal x second normal); false when the planes are parallel.
		/// </summary>
		public static bool GetIntersection(Plane3D first, Plane3D second, out WM.Point3D point, out WM.Vector3D direction)
		{
			WM.Vector3D n1 = first.NormalVector, n2 = second.NormalVector;
			direction = WM.Vector3D.CrossProduct(n1, n2);
			if (direction.Length < 1e-9 * n1.Length * n2.Length)
			{
				point = default(WM.Point3D);
				return false;
			}

			double h1 = WM.Vector3D.DotProduct(n1, (WM.Vector3D)first.PointOnPlane), h2 = WM.Vector3D.DotProduct(n2, (WM.Vector3D)second.PointOnPlane);
			point = (WM.Point3D)(WM.Vector3D.CrossProduct(h1 * n2 - h2 * n1, direction) / direction.LengthSquared);
			return true;
		}

		public Plane3D Clone() => new Plane3D(PointOnPlane, NormalVector);
	}
}
