using System.Windows;
using CI.Geometry3D;

namespace CI.Math
{
	/// <summary>Intersections of 2D lines.</summary>
	public static class CIMath
	{
		/// <summary>
		/// Where the segment p1 + t * d1 meets the segment p2 + u * d2 (t and u within 0..1 up to
		/// <paramref name="tolerance"/>): <see cref="IntersectionInfo.PointOnLine"/> when the meeting point is an end point of
		/// the second segment, <see cref="IntersectionInfo.PointInside"/> when it lies inside it, else (parallel or
		/// meeting outside) <see cref="IntersectionInfo.NoIntersection"/>. <paramref name="intersection"/> is set
		/// whenever the lines are not parallel.
		/// </summary>
		public static IntersectionInfo LineIntersection(Point p1, Vector d1, Point p2, Vector d2, ref Point intersection, double tolerance)
		{
			double denominator = Vector.CrossProduct(d1, d2);
			if (System.Math.Abs(denominator) <= tolerance * d1.Length * d2.Length)
			{
				return IntersectionInfo.NoIntersection;
			}

			double t = Vector.CrossProduct(p2 - p1, d2) / denominator;
			double u = Vector.CrossProduct(p2 - p1, d1) / denominator;
			intersection = p1 + t * d1;
			if (t < -tolerance || t > 1 + tolerance || u < -tolerance || u > 1 + tolerance)
			{
				return IntersectionInfo.NoIntersection;
			}

			return u <= tolerance || u >= 1 - tolerance ? IntersectionInfo.PointOnLine : IntersectionInfo.PointInside;
		}
	}
}
