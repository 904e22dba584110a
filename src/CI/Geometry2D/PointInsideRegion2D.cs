using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// Tells where points (or the vertices of a polyline) lie against a region: inside its outline
	/// and outside its openings, on one of its boundaries (within a tolerance), or outside. Arcs
	/// are followed by chords of at most 5 degrees.
	/// </summary>
	public class PointInsideRegion2D
	{
		public enum Result
		{
			Outside,
			Inside,
			IsOnEdge,
			PartiallyInside,
		}

		/// <summary>How a point off the boundaries is found inside a closed boundary: by the parity of ray crossings, or by a non-zero winding number.</summary>
		public enum MethodType
		{
			PointInPolygon,
			Winding,
		}

		private const double ArcStep = 5.0 * System.Math.PI / 180.0;

		private readonly List<Point> outline;

		private readonly List<List<Point>> openings;

		public PointInsideRegion2D(IRegion2D region)
		{
			outline = ToVertices(region.Outline);
			openings = region.Openings.Select(ToVertices).ToList();
		}

		public PointInsideRegion2D(IPolyLine2D outline)
		{
			this.outline = ToVertices(outline);
			openings = new List<List<Point>>();
		}

		public MethodType Method { get; private set; } = MethodType.PointInPolygon;

		public void SetMethodType(MethodType methodType)
		{
			Method = methodType;
		}

		/// <summary>Whether <paramref name="point"/> lies in the region or on one of its boundaries (within <paramref name="tolerance"/>).</summary>
		public bool IsPointInside(ref Point point, double tolerance)
		{
			return Test(ref point, tolerance) != Result.Outside;
		}

		/// <summary>Where <paramref name="point"/> lies: on a boundary within <paramref name="tolerance"/>, inside the outline and outside every opening, or outside.</summary>
		public Result Test(ref Point point, double tolerance)
		{
			Point p = point;
			if (IsOnBoundary(outline, p, tolerance) || openings.Any(o => IsOnBoundary(o, p, tolerance)))
			{
				return Result.IsOnEdge;
			}

			if (!IsEnclosed(outline, p) || openings.Any(o => IsEnclosed(o, p)))
			{
				return Result.Outside;
			}

			return Result.Inside;
		}

		/// <summary>
		/// Where the vertices of <paramref name="polyline"/> lie: all inside, all outside, all on a
		/// boundary, or else partially inside.
		/// </summary>
		public Result StartTest(IPolyLine2D polyline, double tolerance)
		{
			var results = new HashSet<Result>();
			foreach (Point vertex in ToVertices(polyline))
			{
				Point p = vertex;
				results.Add(Test(ref p, tolerance));
			}

			if (results.Count == 1)
			{
				return results.First();
			}

			return results.Count == 0 ? Result.Outside : Result.PartiallyInside;
		}

		private bool IsEnclosed(List<Point> boundary, Point p)
		{
			if (boundary.Count < 3)
			{
				return false;
			}

			int crossings = 0;
			int winding = 0;
			for (int i = 0; i < boundary.Count; i++)
			{
				Point a = boundary[i];
				Point b = boundary[(i + 1) % boundary.Count];
				if ((a.Y <= p.Y) != (b.Y <= p.Y))
				{
					// the edge crosses the horizontal line through p; count it when it passes right of p
					double x = a.X + (p.Y - a.Y) / (b.Y - a.Y) * (b.X - a.X);
					if (x > p.X)
					{
						crossings++;
						winding += b.Y > a.Y ? 1 : -1;
					}
				}
			}

			return Method == MethodType.Winding ? winding != 0 : crossings % 2 == 1;
		}

		private static bool IsOnBoundary(List<Point> boundary, Point p, double tolerance)
		{
			for (int i = 0; i < boundary.Count; i++)
			{
				Point a = boundary[i];
				Point b = boundary[(i + 1) % boundary.Count];
				Vector ab = b - a;
				double length2 = ab.LengthSquared;
				double t = length2 > 0 ? System.Math.Max(0, System.Math.Min(1, Vector.Multiply(p - a, ab) / length2)) : 0;
				if ((p - (a + t * ab)).Length <= tolerance)
				{
					return true;
				}
			}

			return false;
		}

		private static List<Point> ToVertices(IPolyLine2D polyline)
		{
			var points = new List<Point>();
			if (polyline == null)
			{
				return points;
			}

			points.Add(polyline.StartPoint);
			Point start = polyline.StartPoint;
			foreach (ISegment2D segment in polyline.Segments)
			{
				if (segment is CircularArcSegment2D arc && arc.GetArc(start, out _, out _, out _, out double sweep))
				{
					int steps = System.Math.Max(1, (int)System.Math.Ceiling(System.Math.Abs(sweep) / ArcStep));
					for (int i = 1; i < steps; i++)
					{
						points.Add(segment.GetPointOnSegment(ref start, (double)i / steps));
					}
				}

				points.Add(segment.EndPoint);
				start = segment.EndPoint;
			}

			if (points.Count > 1 && points[points.Count - 1] == points[0])
			{
				points.RemoveAt(points.Count - 1);
			}

			return points;
		}
	}
}
