using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// The outline of a rectangular opening: a closed polyline of four straight sides along the axes.
	/// The cross-section editor picks the rectangle opening editor for it.
	/// </summary>
	public class RectanglePoly : PolyLine2D
	{
		/// <summary>A rectangle <paramref name="width"/> wide (along X) and <paramref name="height"/> high, centred on <paramref name="center"/>.</summary>
		public RectanglePoly(Point center, double width, double height)
		{
			double x = width / 2, y = height / 2;
			StartPoint = new Point(center.X - x, center.Y - y);
			AddSegmentLinePL(new Point(center.X + x, center.Y - y));
			AddSegmentLinePL(new Point(center.X + x, center.Y + y));
			AddSegmentLinePL(new Point(center.X - x, center.Y + y));
			AddSegmentLinePL(StartPoint);
		}
	}
}
