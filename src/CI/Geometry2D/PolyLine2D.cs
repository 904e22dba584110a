using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>A 2D polyline: a start point and segments, each ending where the next starts.</summary>
	[Serializable]
	public class PolyLine2D : IPolyLine2D
	{
		private const int ArcSteps = 36;

		private readonly List<ISegment2D> segments = new List<ISegment2D>();

		public PolyLine2D()
		{
		}

		/// <summary>An empty polyline with room for <paramref name="capacity"/> segments.</summary>
		public PolyLine2D(int capacity)
		{
			segments.Capacity = capacity;
		}

		/// <summary>A copy of <paramref name="source"/>.</summary>
		public PolyLine2D(IPolyLine2D source)
		{
			StartPoint = source.StartPoint;
			segments.AddRange(source.Segments.Select(s => s.Clone()));
		}

		/// <summary>The closed polyline through the vertices of <paramref name="polygon"/>.</summary>
		public PolyLine2D(IPolygon2D polygon)
		{
			if (polygon.Count == 0)
			{
				return;
			}

			StartPoint = polygon[0];
			segments.AddRange(polygon.Skip(1).Select(p => (ISegment2D)new LineSegment2D(p)));
			segments.Add(new LineSegment2D(polygon[0]));
		}

		public Point StartPoint { get; set; }

		public IList<ISegment2D> Segments => segments;

		public Rect Bounds
		{
			get
			{
				var rect = Rect.Empty;
				foreach (Point p in GetDiscretePoints())
				{
					rect.Union(p);
				}

				return rect;
			}
		}

		public double Area
		{
			get
			{
				// shoelace over the polyline with its arcs followed closely
				List<Point> points = GetDiscretePoints();
				double sum = 0;
				for (int i = 0; i < points.Count; i++)
				{
					Point a = points[i], b = points[(i + 1) % points.Count];
					sum += a.X * b.Y - b.X * a.Y;
				}

				return sum / 2;
			}
		}

		public double Length
		{
			get
			{
				double length = 0;
				Point start = StartPoint;
				foreach (ISegment2D segment in segments)
				{
					length += segment.GetLength(ref start);
					start = segment.EndPoint;
				}

				return length;
			}
		}

		public IPolyLine2D Clone() => new PolyLine2D(this);

		/// <summary>The start point and the end of each segment, arcs replaced by short chords.</summary>
		private List<Point> GetDiscretePoints()
		{
			var points = new List<Point> { StartPoint };
			Point start = StartPoint;
			foreach (ISegment2D segment in segments)
			{
				if (segment is CircularArcSegment2D)
				{
					for (int i = 1; i < ArcSteps; i++)
					{
						points.Add(segment.GetPointOnSegment(ref start, (double)i / ArcSteps));
					}
				}

				points.Add(segment.EndPoint);
				start = segment.EndPoint;
			}

			if (points.Count > 1 && (points[points.Count - 1] - points[0]).Length < 1e-12)
			{
				points.RemoveAt(points.Count - 1);
			}

			return points;
		}
	}
}
