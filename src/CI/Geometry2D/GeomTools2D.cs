using System.Collections.Generic;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>Angles and distances of 2D points, vectors and lines.</summary>
	public static class GeomTools2D
	{
		/// <summary>The side of the line through <paramref name="linePoint"/> along <paramref name="direction"/> on which <paramref name="point"/> lies.</summary>
		public static PointRelatedToLine PointToLine(ref Point point, ref Point linePoint, ref Vector direction, double tolerance = 1e-10)
		{
			double cross = Vector.CrossProduct(direction, point - linePoint);
			if (System.Math.Abs(cross) <= tolerance * direction.Length)
				return PointRelatedToLine.OnLine;
			return cross > 0 ? PointRelatedToLine.LeftOfLine : PointRelatedToLine.RightOfLine;
		}

		/// <summary>Whether <paramref name="a"/> and <paramref name="b"/> are within <paramref name="tolerance"/> of each other.</summary>
		public static bool IsEqual(this Point a, Point b, double tolerance) => (a - b).Length <= tolerance;

		/// <summary>
		/// Whether <paramref name="a"/> and <paramref name="b"/> have the same outline and openings, in the same order: the same
		/// start points and segments of the same kind whose points are within <paramref name="tolerance"/> of each other.
		/// </summary>
		public static bool IsEqual(this IRegion2D a, IRegion2D b, double tolerance)
		{
			if (a == null || b == null)
				return a == b;
			if (!IsEqual(a.Outline, b.Outline, tolerance) || a.Openings.Count != b.Openings.Count)
				return false;
			for (int i = 0; i < a.Openings.Count; i++)
			{
				if (!IsEqual(a.Openings[i], b.Openings[i], tolerance))
					return false;
			}
			return true;
		}

		/// <summary>Whether <paramref name="a"/> and <paramref name="b"/> have the same start point and segments of the same kind whose points are within <paramref name="tolerance"/> of each other.</summary>
		internal static bool IsEqual(IPolyLine2D a, IPolyLine2D b, double tolerance)
		{
			if (a == null || b == null)
				return a == b;
			if (!a.StartPoint.IsEqual(b.StartPoint, tolerance) || a.Segments.Count != b.Segments.Count)
				return false;
			for (int i = 0; i < a.Segments.Count; i++)
			{
				ISegment2D sa = a.Segments[i], sb = b.Segments[i];
				if (sa.GetType() != sb.GetType() || !sa.EndPoint.IsEqual(sb.EndPoint, tolerance))
					return false;
				if (sa is CircularArcSegment2D arcA && !arcA.Point.IsEqual(((CircularArcSegment2D)sb).Point, tolerance))
					return false;
			}
			return true;
		}

		/// <summary>The point at <paramref name="ratio"/> of the way from <paramref name="a"/> to <paramref name="b"/>.</summary>
		public static Point Pos(this Point a, ref Point b, double ratio) => a + (b - a) * ratio;

		public static ISegment2D GetSegment(this IPolyLine2D polyline, int index) => polyline.Segments[index];

		public static IList<ISegment2D> GetSegments(this IPolyLine2D polyline) => polyline.Segments;

		public static int GetSegmentsCount(this IPolyLine2D polyline) => polyline.Segments.Count;

		/// <summary>The bounding box of the start point and the segment end points of <paramref name="polyline"/>.</summary>
		public static Rect GetBound(this IPolyLine2D polyline)
		{
			Rect bound = new Rect(polyline.StartPoint, polyline.StartPoint);
			foreach (ISegment2D segment in polyline.Segments)
				bound.Union(segment.EndPoint);
			return bound;
		}

		/// <summary>The angle (radians, 0 to pi) between <paramref name="a"/> and <paramref name="b"/>.</summary>
		public static double AngleBetweenVectors(Vector a, Vector b) => System.Math.Abs(System.Math.Atan2(Vector.CrossProduct(a, b), a * b));

		/// <summary>
		/// Where the lines p1 + t * d1 and p2 + u * d2 cross: on both segments (t and u within 0..1)
		/// or outside them; parallel lines do not cross.
		/// </summary>
		public static CI.Geometry3D.IntersectionInfo LineIntersection(Point p1, Vector d1, Point p2, Vector d2, out Point intersection)
		{
			double denominator = Vector.CrossProduct(d1, d2);
			if (System.Math.Abs(denominator) <= 1e-12 * d1.Length * d2.Length)
			{
				intersection = default(Point);
				return CI.Geometry3D.IntersectionInfo.NoIntersection;
			}

			double t = Vector.CrossProduct(p2 - p1, d2) / denominator;
			double u = Vector.CrossProduct(p2 - p1, d1) / denominator;
			intersection = p1 + t * d1;
			return t >= 0 && t <= 1 && u >= 0 && u <= 1 ? CI.Geometry3D.IntersectionInfo.TwoLinesIntersectOnPoints : CI.Geometry3D.IntersectionInfo.TwoLinesIntersectOutside;
		}

		/// <summary>Distance of <paramref name="point"/> from the line through <paramref name="linePoint"/> along <paramref name="direction"/>.</summary>
		public static double LineToPointDistance(ref Point linePoint, ref Vector direction, ref Point point)
		{
			double length = direction.Length;
			return length == 0 ? (point - linePoint).Length : System.Math.Abs(Vector.CrossProduct(direction, point - linePoint)) / length;
		}
	}
}
