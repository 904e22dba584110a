using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>Tests of points against a 2D region.</summary>
	public static class IRegion2DExtensions
	{
		/// <summary>
		/// Whether <paramref name="point"/> lies inside the outline of <paramref name="region"/> and outside its openings; a point
		/// within <paramref name="tolerance"/> of a boundary counts as inside only when <paramref name="edgeIsInside"/>.
		/// </summary>
		public static bool IsPointInside(this IRegion2D region, ref Point point, bool edgeIsInside, double tolerance)
		{
			PointInsideRegion2D.Result result = new PointInsideRegion2D(region).Test(ref point, tolerance);
			return result == PointInsideRegion2D.Result.Inside || (edgeIsInside && result == PointInsideRegion2D.Result.IsOnEdge);
		}
	}
}
