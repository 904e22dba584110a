using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Geometry3D;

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

		public bool IsClosed => segments.Count > 0 && (segments[segments.Count - 1].EndPoint - StartPoint).Length < 1e-12;

		public void Close()
		{
			if (segments.Count > 0 && !IsClosed)
			{
				segments.Add(new LineSegment2D(StartPoint));
			}
		}

		/// <summary>Sets the first vertex, where the segments start.</summary>
		public void Add(Point start) => StartPoint = start;

		public void Add(ISegment2D segment) => segments.Add(segment);

		/// <summary>Adds a straight segment ending at <paramref name="end"/>.</summary>
		public void AddSegmentLinePL(Point end) => segments.Add(new LineSegment2D(end));

		public void RemoveDuplicatePoints(double tolerance)
		{
			Point start = StartPoint;
			for (int i = 0; i < segments.Count;)
			{
				ISegment2D segment = segments[i];
				// an arc back to its start is a full circle unless its middle point is there too
				if ((segment.EndPoint - start).Length <= tolerance && !(segment is CircularArcSegment2D arc && (arc.Point - start).Length > tolerance))
				{
					segments.RemoveAt(i);
				}
				else
				{
					start = segment.EndPoint;
					i++;
				}
			}
		}

		public IPolygon2D ToPolygon(int arcPieces) => new Polygon2D(GetDiscretePoints(System.Math.Max(1, arcPieces)));

		public IList<IPolyLine2D> GetCommonParts(IPolyLine2D other, double lengthTolerance, double distanceTolerance)
		{
			var result = new List<IPolyLine2D>();
			PolyLine2D current = null;
			Point start = StartPoint;
			foreach (ISegment2D segment in segments)
			{
				Point otherStart = other.StartPoint;
				var pieces = new List<Tuple<double, double>>();
				foreach (ISegment2D otherSegment in other.Segments)
				{
					if (GetOverlap(segment, start, otherSegment, otherStart, distanceTolerance, out double from, out double to) && (to - from) * segment.GetLength(ref start) > lengthTolerance)
					{
						pieces.Add(Tuple.Create(from, to));
					}

					otherStart = otherSegment.EndPoint;
				}

				foreach (Tuple<double, double> piece in pieces.OrderBy(p => p.Item1))
				{
					Point a = segment.GetPointOnSegment(ref start, piece.Item1), b = segment.GetPointOnSegment(ref start, piece.Item2);
					if (current == null || (current.segments[current.segments.Count - 1].EndPoint - a).Length > distanceTolerance)
					{
						current = new PolyLine2D { StartPoint = a };
						result.Add(current);
					}

					current.segments.Add(segment is CircularArcSegment2D ? new CircularArcSegment2D(b, segment.GetPointOnSegment(ref start, (piece.Item1 + piece.Item2) / 2)) : new LineSegment2D(b));
				}

				if (pieces.Count == 0 || pieces.Max(p => p.Item2) < 1)
				{
					current = null;
				}

				start = segment.EndPoint;
			}

			return result;
		}

		public IPolyLine3D To3D(Projection2D projection, double offset)
		{
			Point3D Map(Point p)
			{
				switch (projection)
				{
					case Projection2D.XZ: return new Point3D(p.X, offset, p.Y);
					case Projection2D.YZ: return new Point3D(offset, p.X, p.Y);
					case Projection2D.ZY: return new Point3D(offset, p.Y, p.X);
					default: return new Point3D(p.X, p.Y, offset);
				}
			}

			var result = new PolyLine3D();
			Point start = StartPoint;
			foreach (ISegment2D segment in segments)
			{
				result.Add(segment is CircularArcSegment2D arc ? new ArcSegment3D(Map(start), Map(arc.Point), Map(arc.EndPoint)) : new LineSegment3D(Map(start), Map(segment.EndPoint)));
				start = segment.EndPoint;
			}

			return result;
		}

		public bool PointAtLength(double length, out Point point)
		{
			bool found = Locate(length, out ISegment2D segment, out Point start, out double relative);
			point = found ? segment.GetPointOnSegment(ref start, relative) : default(Point);
			return found;
		}

		public bool TangentAtLength(double length, out Vector tangent)
		{
			bool found = Locate(length, out ISegment2D segment, out Point start, out double relative);
			tangent = found ? segment.GetTangent(ref start, relative) : default(Vector);
			return found;
		}

		public double GetHeight(Point point, double tolerance)
		{
			double length = Project(point, out double distance, out _);
			return distance <= tolerance ? length : double.NaN;
		}

		/// <summary>The distance from <paramref name="point"/> to the nearest point of the polyline.</summary>
		public double GetDistance(Point point)
		{
			Project(point, out double distance, out _);
			return distance;
		}

		public bool GetTangentOnLocation(double location, out Point point) => PointAtLength(location, out point);

		public bool GetConnectionPoint(double location, ref Point point)
		{
			if (!PointAtLength(location, out Point found))
			{
				return false;
			}

			point = found;
			return true;
		}

		public bool IsCurveOverlap(Point point, out int index, double tolerance)
		{
			Project(point, out double distance, out index);
			if (distance > tolerance)
			{
				index = -1;
			}

			return index >= 0;
		}

		public double GetParameterByDistanceNormalized(Point point, double tolerance)
		{
			double length = GetHeight(point, tolerance);
			double total = Length;
			return total > 0 ? length / total : length;
		}

		public Point GetAbsolutePostion(double relativePosition, Matrix transform)
		{
			PointAtLength(relativePosition * Length, out Point point);
			return transform.Transform(point);
		}

		/// <summary>The segment <paramref name="length"/> along the polyline, its start and the relative position (0 to 1) on it.</summary>
		private bool Locate(double length, out ISegment2D segment, out Point start, out double relative)
		{
			segment = null;
			start = StartPoint;
			relative = 0;
			if (segments.Count == 0 || length < -1e-12 || length > Length + 1e-12)
			{
				return false;
			}

			double offset = 0;
			for (int i = 0; i < segments.Count; i++)
			{
				segment = segments[i];
				double segmentLength = segment.GetLength(ref start);
				if (length <= offset + segmentLength || i == segments.Count - 1)
				{
					relative = segmentLength > 0 ? System.Math.Max(0, System.Math.Min(1, (length - offset) / segmentLength)) : 0;
					return true;
				}

				offset += segmentLength;
				start = segment.EndPoint;
			}

			return false;
		}

		/// <summary>The length along the polyline to its point nearest <paramref name="point"/>, the distance to it and the index of its segment (-1 without segments).</summary>
		private double Project(Point point, out double distance, out int index)
		{
			double offset = 0, at = 0;
			distance = double.PositiveInfinity;
			index = -1;
			Point start = StartPoint;
			for (int i = 0; i < segments.Count; i++)
			{
				ISegment2D segment = segments[i];
				double segmentLength = segment.GetLength(ref start);
				double relative = GetNearest(segment, start, point);
				double d = (segment.GetPointOnSegment(ref start, relative) - point).Length;
				if (d < distance)
				{
					distance = d;
					at = offset + relative * segmentLength;
					index = i;
				}

				offset += segmentLength;
				start = segment.EndPoint;
			}

			return at;
		}

		/// <summary>The relative position (0 to 1) of the point of <paramref name="segment"/> nearest <paramref name="point"/>.</summary>
		private static double GetNearest(ISegment2D segment, Point start, Point point)
		{
			if (segment is CircularArcSegment2D arc && arc.GetArc(start, out Point centre, out _, out double startAngle, out double sweep))
			{
				double along = GetSweepTo(point - centre, startAngle, sweep);
				if (along <= System.Math.Abs(sweep))
				{
					return along / System.Math.Abs(sweep);
				}

				return (point - start).Length <= (point - arc.EndPoint).Length ? 0 : 1;
			}

			Vector d = segment.EndPoint - start;
			return d.LengthSquared > 0 ? System.Math.Max(0, System.Math.Min(1, (point - start) * d / d.LengthSquared)) : 0;
		}

		/// <summary>The angle (0 to 2 pi) from <paramref name="startAngle"/> to the direction of <paramref name="v"/>, turning the way <paramref name="sweep"/> does.</summary>
		private static double GetSweepTo(Vector v, double startAngle, double sweep)
		{
			double a = System.Math.Atan2(v.Y, v.X) - startAngle;
			a = sweep < 0 ? -a : a;
			return (a % (2 * System.Math.PI) + 2 * System.Math.PI) % (2 * System.Math.PI);
		}

		/// <summary>
		/// The relative positions (0 to 1) on <paramref name="segment"/> between which <paramref name="other"/> runs along it:
		/// two lines on one line, or two arcs on one circle, within <paramref name="tolerance"/>.
		/// </summary>
		private static bool GetOverlap(ISegment2D segment, Point start, ISegment2D other, Point otherStart, double tolerance, out double from, out double to)
		{
			from = to = 0;
			Point otherEnd = other.EndPoint;
			if (segment is CircularArcSegment2D arc)
			{
				if (!(other is CircularArcSegment2D otherArc) || !arc.GetArc(start, out Point centre, out double radius, out double startAngle, out double sweep)
					|| !otherArc.GetArc(otherStart, out Point otherCentre, out double otherRadius, out _, out _)
					|| (centre - otherCentre).Length > tolerance || System.Math.Abs(radius - otherRadius) > tolerance)
				{
					return false;
				}

				// where the other arc starts, passes and ends, measured from this arc's start the way it turns
				double a = GetSweepTo(otherStart - centre, startAngle, sweep), m = GetSweepTo(otherArc.Point - centre, startAngle, sweep), b = GetSweepTo(otherEnd - centre, startAngle, sweep);
				double full = 2 * System.Math.PI, low = a, high = b;
				if ((m - a + full) % full > (b - a + full) % full)
				{
					low = b;
					high = a;
				}

				high = high < low ? high + full : high;
				double length = System.Math.Abs(sweep);
				foreach (double shift in new[] { -full, 0, full })
				{
					double f = System.Math.Max(0, low + shift), t = System.Math.Min(length, high + shift);
					if (t - f > to - from)
					{
						from = f / length;
						to = t / length;
					}
				}

				return to > from;
			}

			if (other is CircularArcSegment2D)
			{
				return false;
			}

			Vector d = segment.EndPoint - start;
			double length2 = d.LengthSquared;
			if (length2 == 0 || GeomTools2D.LineToPointDistance(ref start, ref d, ref otherStart) > tolerance || GeomTools2D.LineToPointDistance(ref start, ref d, ref otherEnd) > tolerance)
			{
				return false;
			}

			double t1 = (otherStart - start) * d / length2, t2 = (otherEnd - start) * d / length2;
			from = System.Math.Max(0, System.Math.Min(t1, t2));
			to = System.Math.Min(1, System.Math.Max(t1, t2));
			return to > from;
		}

		/// <summary>The start point and the end of each segment, arcs replaced by short chords.</summary>
		private List<Point> GetDiscretePoints(int arcSteps = ArcSteps)
		{
			var points = new List<Point> { StartPoint };
			Point start = StartPoint;
			foreach (ISegment2D segment in segments)
			{
				if (segment is CircularArcSegment2D)
				{
					for (int i = 1; i < arcSteps; i++)
					{
						points.Add(segment.GetPointOnSegment(ref start, (double)i / arcSteps));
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
