using System;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>A circular arc of a 2D polyline through <see cref="Point"/>, ending at <see cref="EndPoint"/>.</summary>
	[Serializable]
	public class CircularArcSegment2D : ISegment2D
	{
		public CircularArcSegment2D()
		{
		}

		public CircularArcSegment2D(Point endPoint, Point point)
		{
			EndPoint = endPoint;
			Point = point;
		}

		public Point EndPoint { get; set; }

		/// <summary>X of <see cref="EndPoint"/>.</summary>
		public double EndX => EndPoint.X;

		/// <summary>Y of <see cref="EndPoint"/>.</summary>
		public double EndY => EndPoint.Y;

		/// <summary>A point on the arc between its start and its end.</summary>
		public Point Point { get; set; }

		public double GetLength(ref Point startPoint)
		{
			return GetArc(startPoint, out _, out double radius, out _, out double sweep) ? radius * System.Math.Abs(sweep) : (EndPoint - startPoint).Length;
		}

		public Vector GetTangent(ref Point startPoint, double relativePosition)
		{
			if (!GetArc(startPoint, out _, out _, out double start, out double sweep))
			{
				Vector chord = EndPoint - startPoint;
				chord.Normalize();
				return chord;
			}

			double a = start + sweep * relativePosition;
			return sweep > 0 ? new Vector(-System.Math.Sin(a), System.Math.Cos(a)) : new Vector(System.Math.Sin(a), -System.Math.Cos(a));
		}

		public Point GetPointOnSegment(ref Point startPoint, double relativePosition)
		{
			if (!GetArc(startPoint, out Point centre, out double radius, out double start, out double sweep))
			{
				return startPoint + (EndPoint - startPoint) * relativePosition;
			}

			double a = start + sweep * relativePosition;
			return new Point(centre.X + radius * System.Math.Cos(a), centre.Y + radius * System.Math.Sin(a));
		}

		public ISegment2D Clone() => new CircularArcSegment2D(EndPoint, Point);

		/// <summary>Radius of the arc starting at <paramref name="startPoint"/> (0 when its points are in line).</summary>
		public double GetRadius(ref Point startPoint) => GetArc(startPoint, out _, out double radius, out _, out _) ? radius : 0;

		/// <summary>1 when the arc starting at <paramref name="startPoint"/> runs anticlockwise as drawn (y down, the
		/// sweep flag 0 of the callers' SVG arcs, so with decreasing angle), -1 when clockwise, 0 when its points are in line.</summary>
		public int IsCounterClockwise(ref Point startPoint) => GetArc(startPoint, out _, out _, out _, out double sweep) ? -System.Math.Sign(sweep) : 0;

		/// <summary>The angle (degrees, 0 to 360) the arc starting at <paramref name="startPoint"/> sweeps.</summary>
		public double GetAngle(ref Point startPoint) => GetArc(startPoint, out _, out _, out _, out double sweep) ? System.Math.Abs(sweep) * 180 / System.Math.PI : 0;

		/// <summary>The angle parameter (radians, about the centre, from the X axis) of the arc starting at <paramref name="startPoint"/> at that point; NaN when its points are in line.</summary>
		public double ParamAtPoint(ref Point startPoint) => GetArc(startPoint, out _, out _, out double startAngle, out _) ? startAngle : double.NaN;

		/// <summary>Centre and radius of the circle through the start, <see cref="Point"/> and the end; the start angle and the signed sweep (positive anticlockwise).</summary>
		internal bool GetArc(Point startPoint, out Point centre, out double radius, out double startAngle, out double sweep)
		{
			Point a = startPoint, b = Point, c = EndPoint;
			double d = 2 * (a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y));
			centre = default(Point);
			radius = startAngle = sweep = 0;
			if (System.Math.Abs(d) < 1e-15)
			{
				return false;
			}

			double a2 = a.X * a.X + a.Y * a.Y, b2 = b.X * b.X + b.Y * b.Y, c2 = c.X * c.X + c.Y * c.Y;
			centre = new Point((a2 * (b.Y - c.Y) + b2 * (c.Y - a.Y) + c2 * (a.Y - b.Y)) / d, (a2 * (c.X - b.X) + b2 * (a.X - c.X) + c2 * (b.X - a.X)) / d);
			radius = (a - centre).Length;
			startAngle = System.Math.Atan2(a.Y - centre.Y, a.X - centre.X);
			double end = System.Math.Atan2(c.Y - centre.Y, c.X - centre.X) - startAngle;
			end = end < 0 ? end + 2 * System.Math.PI : end;
			// d > 0: start, middle, end run anticlockwise
			sweep = d > 0 ? end : end - 2 * System.Math.PI;
			return true;
		}
	}
}
