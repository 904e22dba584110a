using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// The outline of a circular opening: a closed polyline of two half-circle arcs. The
	/// cross-section editor picks the circle opening editor for it.
	/// </summary>
	public class ShapeOPoly : PolyLine2D
	{
		/// <summary>A circle of <paramref name="diameter"/> about <paramref name="center"/>, starting at its right.</summary>
		public ShapeOPoly(Point center, double diameter)
		{
			double r = diameter / 2;
			StartPoint = new Point(center.X + r, center.Y);
			Add(new CircularArcSegment2D(new Point(center.X - r, center.Y), new Point(center.X, center.Y + r)));
			Add(new CircularArcSegment2D(new Point(center.X + r, center.Y), new Point(center.X, center.Y - r)));
		}
	}
}
