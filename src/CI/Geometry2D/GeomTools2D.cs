using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>Angles and distances of 2D points, vectors and lines.</summary>
	public static class GeomTools2D
	{
		/// <summary>The side of the line through <paramref name="linePoint"/> along <paramref name="direction"/> on which <paramref name="point"/> lies.</summary>
		public static PointRelatedToLine PointToLine(ref Point point, ref Point linePoint, ref Vector direction, double tolerance = 1e-10)
		{
			double cross = Vector.CrossProduct(direction, point - linePoint);
			if (System.Math.Abs(cross) <= tolerance * direction.Length)
				return PointRelatedToLine.OnLine;
			return cross > 0 ? PointRelatedToLine.LeftOfLine : PointRelatedToLine.RightOfLine;
		}

		/// <summary>Whether <paramref name="a"/> and <paramref name="b"/> are within <paramref name="tolerance"/> of each other.</summary>
		public static bool IsEqual(this Point a, Point b, double tolerance) => (a - b).Length <= tolerance;

		/// <summary>The angle (radians, 0 to pi) between <paramref name="a"/> and <paramref name="b"/>.</summary>
		public static double AngleBetweenVectors(Vector a, Vector b) => System.Math.Abs(System.Math.Atan2(Vector.CrossProduct(a, b), a * b));

		/// <summary>Distance of <paramref name="point"/> from the line through <paramref name="linePoint"/> along <paramref name="direction"/>.</summary>
		public static double LineToPointDistance(ref Point linePoint, ref Vector direction, ref Point point)
		{
			double length = direction.Length;
			return length == 0 ? (point - linePoint).Length : System.Math.Abs(Vector.CrossProduct(direction, point - linePoint)) / length;
		}
	}
}
