using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;

namespace CI.Geometry3D
{
	/// <summary>Operations on 2D segments and polylines (one class with the 3D ones, so that callers importing both namespaces see one GeomOperation).</summary>
	public static partial class GeomOperation
	{
		/// <summary>The point as a 2D point key.</summary>
		public static Point ToPoint2D(this Point point) => point;

		/// <summary>Length of <paramref name="segment"/>, which starts at <paramref name="startPoint"/>.</summary>
		public static double GetLength(ISegment2D segment, ref Point startPoint) => segment.GetLength(ref startPoint);

		/// <summary>The point at <paramref name="relativePosition"/> (0 start, 1 end) of <paramref name="segment"/>, which starts at <paramref name="startPoint"/>.</summary>
		public static Point GetPointOnSegment(ISegment2D segment, ref Point startPoint, double relativePosition) => segment.GetPointOnSegment(ref startPoint, relativePosition);

		/// <summary>Unit tangent at <paramref name="relativePosition"/> of <paramref name="segment"/>, which starts at <paramref name="startPoint"/>.</summary>
		public static Vector GetTangentOnSegment(this ISegment2D segment, ref Point startPoint, double relativePosition) => segment.GetTangent(ref startPoint, relativePosition);

		public static bool IsZero(double value, double tolerance = 1e-10) => System.Math.Abs(value) <= tolerance;

		/// <summary>Whether <paramref name="point"/> lies on <paramref name="segment"/> (starting at <paramref name="startPoint"/>) within <paramref name="tolerance"/>; <paramref name="relativePosition"/> is where.</summary>
		public static bool IsPointOnSegment(ISegment2D segment, ref Point startPoint, ref Point point, double tolerance, out double relativePosition)
		{
			relativePosition = 0;
			if (segment is CircularArcSegment2D arc && arc.GetArc(startPoint, out Point centre, out double radius, out double start, out double sweep))
			{
				if (System.Math.Abs((point - centre).Length - radius) > tolerance)
				{
					return false;
				}

				double a = System.Math.Atan2(point.Y - centre.Y, point.X - centre.X) - start;
				a = sweep > 0 ? (a < 0 ? a + 2 * System.Math.PI : a) : (a > 0 ? a - 2 * System.Math.PI : a);
				relativePosition = a / sweep;
				double slack = tolerance / (radius * System.Math.Abs(sweep));
				return relativePosition <= 1 + slack || (point - arc.EndPoint).Length <= tolerance;
			}

			Vector d = segment.EndPoint - startPoint;
			double length = d.Length;
			if (length <= tolerance)
			{
				return (point - startPoint).Length <= tolerance;
			}

			relativePosition = Vector.Multiply(point - startPoint, d) / (length * length);
			if (relativePosition * length < -tolerance || (relativePosition - 1) * length > tolerance)
			{
				return false;
			}

			return (point - (startPoint + d * relativePosition)).Length <= tolerance;
		}

		/// <summary>Turns <paramref name="polyline"/> round: it starts where it ended, each arc keeping its middle point.</summary>
		public static void Reverse(ref IPolyLine2D polyline)
		{
			var points = new List<Point> { polyline.StartPoint };
			points.AddRange(polyline.Segments.Select(s => s.EndPoint));
			var reversed = new List<ISegment2D>();
			for (int i = polyline.Segments.Count - 1; i >= 0; i--)
			{
				ISegment2D segment = polyline.Segments[i].Clone();
				segment.EndPoint = points[i];
				reversed.Add(segment);
			}

			polyline.StartPoint = points[points.Count - 1];
			polyline.Segments.Clear();
			reversed.ForEach(polyline.Segments.Add);
		}

		/// <summary>
		/// Where the ray from <paramref name="rayRoot"/> along <paramref name="rayVector"/> meets the segment from <paramref name="start"/>
		/// along <paramref name="segmentVector"/>: <see cref="IntersectionInfo.Intersection"/> when it does (within <paramref name="tolerance"/>),
		/// <see cref="IntersectionInfo.TwoLinesIntersectOutside"/> when their lines meet outside them (<paramref name="intersection"/> set in both),
		/// <see cref="IntersectionInfo.NoIntersection"/> when they are parallel.
		/// </summary>
		public static IntersectionInfo IntersectRays(Point rayRoot, Vector rayVector, Point start, Vector segmentVector, ref Point intersection, double tolerance)
		{
			double denominator = Vector.CrossProduct(rayVector, segmentVector);
			if (System.Math.Abs(denominator) <= tolerance)
			{
				return IntersectionInfo.NoIntersection;
			}

			Vector w = start - rayRoot;
			double t = Vector.CrossProduct(w, segmentVector) / denominator;
			double s = Vector.CrossProduct(w, rayVector) / denominator;
			intersection = rayRoot + rayVector * t;
			return t >= -tolerance && s >= -tolerance && s <= 1 + tolerance ? IntersectionInfo.Intersection : IntersectionInfo.TwoLinesIntersectOutside;
		}

		/// <summary>The region in the XY plane of <paramref name="lcs"/> (local Z dropped).</summary>
		public static IRegion2D ConvertTo2D(IMatrix44 lcs, IRegion3D region) => region.ToRegion2D(lcs);

		/// <summary>The line segment in the XY plane of <paramref name="lcs"/> (local Z dropped): a 2D line to its end point.</summary>
		public static ISegment2D ConvertTo2D(ILineSegment3D segment, IMatrix44 lcs)
		{
			IPoint3D end = lcs.TransformToLCS(segment.EndPoint);
			return new LineSegment2D(new Point(end.X, end.Y));
		}

		/// <summary>The point at <paramref name="ratio"/> of the way from <paramref name="a"/> to <paramref name="b"/>.</summary>
		public static Point GetPointBetween(Point a, Point b, double ratio) => a + (b - a) * ratio;

		/// <summary>The point at <paramref name="param"/> of the way from <paramref name="start"/> to <paramref name="end"/> (0 start, 1 end).</summary>
		public static Point3D GetFromPointAndParam(this IPoint3D start, IPoint3D end, double param) =>
			new Point3D(start.X + (end.X - start.X) * param, start.Y + (end.Y - start.Y) * param, start.Z + (end.Z - start.Z) * param);

		/// <summary>The 2D point in the XY plane (Z = 0).</summary>
		public static System.Windows.Media.Media3D.Point3D ToMediaPoint3D(this Point point) => new System.Windows.Media.Media3D.Point3D(point.X, point.Y, 0);

		/// <summary>
		/// The plane of the outline of <paramref name="region"/>: a system at its first point whose Z axis is the outline's
		/// normal (Newell's method over its vertices); null when the outline has no area.
		/// </summary>
		public static IMatrix44 GetMatrixPlane(IRegion3D region)
		{
			var points = new System.Collections.Generic.List<IPoint3D>();
			foreach (ISegment3D segment in region.Outline.Segments)
			{
				if (points.Count == 0) points.Add(segment.StartPoint);
				if (segment is IArcSegment3D arc) points.Add(arc.IntermedPoint);
				points.Add(segment.EndPoint);
			}

			var normal = new Vector3D();
			for (int i = 0; i < points.Count; i++)
			{
				IPoint3D p = points[i], q = points[(i + 1) % points.Count];
				normal.DirectionX += (p.Y - q.Y) * (p.Z + q.Z);
				normal.DirectionY += (p.Z - q.Z) * (p.X + q.X);
				normal.DirectionZ += (p.X - q.X) * (p.Y + q.Y);
			}

			return normal.Magnitude == 0 ? null : new Matrix44(points[0], normal, true);
		}

		/// <summary>Distance along <paramref name="polyline"/> from its start to <paramref name="point"/>; NaN when the point is off it by more than <paramref name="tolerance"/>.</summary>
		public static double GetPositionOnPolyLine(IPolyLine2D polyline, Point point, double tolerance)
		{
			Point start = polyline.StartPoint;
			double run = 0;
			foreach (ISegment2D segment in polyline.Segments)
			{
				double length = segment.GetLength(ref start);
				if (IsPointOnSegment(segment, ref start, ref point, tolerance, out double relativePosition))
				{
					return run + System.Math.Max(0, System.Math.Min(1, relativePosition)) * length;
				}

				run += length;
				start = segment.EndPoint;
			}

			return double.NaN;
		}

		/// <summary>The points where the segment from <paramref name="start"/> to <paramref name="start"/> + <paramref name="direction"/> crosses the segments of <paramref name="polyline"/>, in the order of the segments.</summary>
		public static List<Point> GetIntersections(Point start, Vector direction, IPolyLine2D polyline)
		{
			var result = new List<Point>();
			Point segmentStart = polyline.StartPoint;
			foreach (ISegment2D segment in polyline.Segments)
			{
				if (segment is CircularArcSegment2D arc && arc.GetArc(segmentStart, out Point centre, out double radius, out _, out _))
				{
					// start + t * direction on the circle: a t^2 + 2 b t + c = 0
					Vector w = start - centre;
					double a = direction.LengthSquared, b = w * direction, c = w.LengthSquared - radius * radius, discriminant = b * b - a * c;
					if (a > 0 && discriminant >= 0)
					{
						foreach (double t in new[] { (-b - System.Math.Sqrt(discriminant)) / a, (-b + System.Math.Sqrt(discriminant)) / a }.Distinct())
						{
							Point q = start + direction * t;
							if (t >= -1e-9 && t <= 1 + 1e-9 && IsPointOnSegment(segment, ref segmentStart, ref q, 1e-9, out _))
							{
								result.Add(q);
							}
						}
					}
				}
				else if (GeomTools2D.LineIntersection(start, direction, segmentStart, segment.EndPoint - segmentStart, out Point intersection) == IntersectionInfo.TwoLinesIntersectOnPoints)
				{
					result.Add(intersection);
				}

				segmentStart = segment.EndPoint;
			}

			return result;
		}

		/// <summary>
		/// The middle point of the arc from <paramref name="start"/> to <paramref name="end"/> given by its SVG values (radius, large-arc
		/// flag, sweep flag; sweep flag 1 turns with increasing angle); a radius too small to span the chord is raised to half the chord.
		/// </summary>
		public static Point GetArcMidPoint(Point start, Point end, double radius, double largeArcFlag, double sweepFlag)
		{
			Vector chord = end - start;
			double halfDist = chord.Length / 2;
			if (halfDist < 1e-10)
			{
				return start;
			}

			radius = System.Math.Max(System.Math.Abs(radius), halfDist);
			double sagitta = System.Math.Sqrt(System.Math.Max(0.0, radius * radius - halfDist * halfDist));
			double height = largeArcFlag != 0 ? radius + sagitta : radius - sagitta;
			Vector left = new Vector(-chord.Y, chord.X) / chord.Length;
			return start + chord / 2 + left * (sweepFlag != 0 ? -height : height);
		}
	}
}
