using System.Collections.Generic;
using System.Windows;
using CI.Geometry2D;

namespace CI.GiCL2D
{
	/// <summary>A drawing path: polylines (an outline, openings) made of line and arc segments.</summary>
	public class Path2D : List<Path2D.Polyline>
	{
		/// <summary>The box holding every polyline, arcs included; Y runs up (Bottom is the lowest Y).</summary>
		public Rect2D MakeBoundary()
		{
			var rect = new Rect2D();
			foreach (var polyline in this)
			{
				Point prev = polyline.Begin;
				rect.Union(prev);
				foreach (var segment in polyline.Segments)
				{
					if (segment is ArcSegment arc && new CircularArcSegment2D(arc.End, arc.Middle).GetArc(prev, out Point centre, out double radius, out double start, out double sweep))
					{
						// the points where the arc reaches furthest along the axes
						for (int k = 0; k < 4; k++)
						{
							double a = k * System.Math.PI / 2;
							double delta = ((sweep > 0 ? a - start : start - a) % (2 * System.Math.PI) + 2 * System.Math.PI) % (2 * System.Math.PI);
							if (delta <= System.Math.Abs(sweep))
								rect.Union(new Point(centre.X + radius * System.Math.Cos(a), centre.Y + radius * System.Math.Sin(a)));
						}
					}

					rect.Union(segment.End);
					prev = segment.End;
				}
			}

			return rect;
		}

		/// <summary>A polyline of the path: its first point and the segments that follow.</summary>
		public class Polyline
		{
			public Point Begin { get; set; }

			public List<Segment> Segments { get; } = new List<Segment>();

			/// <summary>True when the last point joins back to the first.</summary>
			public bool IsClosed { get; set; }
		}

		/// <summary>A segment; it starts where the previous one ends.</summary>
		public abstract class Segment
		{
			public Point End { get; set; }
		}

		public class LineSegment : Segment
		{
		}

		/// <summary>A circular arc through <see cref="Middle"/>.</summary>
		public class ArcSegment : Segment
		{
			public Point Middle { get; set; }

			/// <summary>The circle of the arc that starts at <paramref name="begin"/>, with its turning sense.</summary>
			public Circle2D Arc2D(Point begin)
			{
				new CircularArcSegment2D(End, Middle).GetArc(begin, out Point centre, out double radius, out _, out double sweep);
				return new Circle2D(centre, radius) { Clockwise = sweep < 0 };
			}
		}
	}
}
