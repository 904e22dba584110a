using System;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>A 2D point; converts to and from <see cref="Point"/>.</summary>
	[Serializable]
	public class IdaComPoint2D
	{
		public IdaComPoint2D()
		{
		}

		public IdaComPoint2D(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }

		public double Y { get; set; }

		public Point ToPoint() => new Point(X, Y);

		public Point Convert() => new Point(X, Y);

		/// <summary>The position vector of the point.</summary>
		public Vector ToVector() => new Vector(X, Y);

		/// <summary>Whether <paramref name="other"/> is within <paramref name="tolerance"/> of this point.</summary>
		public bool IsEqual(Point other, double tolerance) => (ToPoint() - other).Length <= tolerance;

		public override bool Equals(object obj) => obj is IdaComPoint2D p && X == p.X && Y == p.Y;

		public override int GetHashCode() => ToPoint().GetHashCode();

		public static implicit operator Point(IdaComPoint2D p) => new Point(p.X, p.Y);

		public static implicit operator IdaComPoint2D(Point p) => new IdaComPoint2D(p.X, p.Y);
	}
}
