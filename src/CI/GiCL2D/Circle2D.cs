using System.Windows;

namespace CI.GiCL2D
{
	/// <summary>A circle; for the circle of an arc, <see cref="Clockwise"/> tells how the arc turns.</summary>
	public class Circle2D
	{
		public Circle2D(Point center, double radius)
		{
			Center = center;
			Radius = radius;
		}

		public Point Center { get; }

		public double Radius { get; }

		public bool Clockwise { get; set; }
	}
}
