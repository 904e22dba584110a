using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>Builds the closed outline of a parametric shape: straight runs and circular fillets.</summary>
	internal class OutlineBuilder
	{
		private readonly PolyLine2D polyline = new PolyLine2D();

		private Point last;

		// keeps zero-length runs and fillets, for shapes whose callers read segments by index
		private readonly bool keepEmpty;

		public OutlineBuilder(double x, double y, bool keepEmpty = false)
		{
			polyline.StartPoint = last = new Point(x, y);
			this.keepEmpty = keepEmpty;
		}

		/// <summary>A straight segment to (<paramref name="x"/>, <paramref name="y"/>).</summary>
		public OutlineBuilder Line(double x, double y)
		{
			var end = new Point(x, y);
			if (keepEmpty || (end - last).Length > 1e-12)
			{
				polyline.Segments.Add(new LineSegment2D(end));
				last = end;
			}

			return this;
		}

		/// <summary>An arc (less than a half circle) about (<paramref name="cx"/>, <paramref name="cy"/>) to (<paramref name="x"/>, <paramref name="y"/>); a straight segment when the radius is zero.</summary>
		public OutlineBuilder Arc(double x, double y, double cx, double cy)
		{
			var end = new Point(x, y);
			var centre = new Point(cx, cy);
			double radius = (end - centre).Length;
			if (radius < 1e-12 || (end - last).Length < 1e-12)
			{
				return Line(x, y);
			}

			Vector mid = (last - centre) + (end - centre);
			mid.Normalize();
			polyline.Segments.Add(new CircularArcSegment2D(end, centre + mid * radius));
			last = end;
			return this;
		}

		/// <summary>A full circle of <paramref name="radius"/> about (<paramref name="cx"/>, <paramref name="cy"/>), starting at its right.</summary>
		public static PolyLine2D Circle(double cx, double cy, double radius)
		{
			var circle = new PolyLine2D { StartPoint = new Point(cx + radius, cy) };
			circle.Segments.Add(new CircularArcSegment2D(new Point(cx - radius, cy), new Point(cx, cy + radius)));
			circle.Segments.Add(new CircularArcSegment2D(new Point(cx + radius, cy), new Point(cx, cy - radius)));
			return circle;
		}

		/// <summary>A rectangle of <paramref name="width"/> by <paramref name="height"/> centred on the origin, its corners rounded by <paramref name="radius"/>.</summary>
		public static PolyLine2D RoundedRectangle(double width, double height, double radius)
		{
			double x = width / 2, y = height / 2, r = System.Math.Max(0, System.Math.Min(radius, System.Math.Min(x, y)));
			return new OutlineBuilder(-x + r, -y)
				.Line(x - r, -y).Arc(x, -y + r, x - r, -y + r)
				.Line(x, y - r).Arc(x - r, y, x - r, y - r)
				.Line(-x + r, y).Arc(-x, y - r, -x + r, y - r)
				.Line(-x, -y + r).Arc(-x + r, -y, -x + r, -y + r)
				.Close();
		}

		/// <summary>Closes the outline back to its start point.</summary>
		public PolyLine2D Close()
		{
			Line(polyline.StartPoint.X, polyline.StartPoint.Y);
			return polyline;
		}
	}
}
