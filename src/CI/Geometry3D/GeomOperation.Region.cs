using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry3D
{
	/// <summary>Operations on 3D regions.</summary>
	public static partial class GeomOperation
	{
		/// <summary>The segments of the outline of <paramref name="region"/> followed by those of its openings.</summary>
		public static IEnumerable<ISegment3D> Segments(this IRegion3D region) => region.Outline.Segments.Concat(region.Openings.SelectMany(o => o.Segments));

		/// <summary>
		/// Where <paramref name="point"/> lies against <paramref name="region"/>: <see cref="IntersectionResults.OnEdge"/> within
		/// <paramref name="tolerance"/> of the outline or of an opening, <see cref="IntersectionResults.Inside"/> the outline and outside
		/// every opening, otherwise <see cref="IntersectionResults.NoIntersection"/> (also off the region's plane by more than <paramref name="tolerance"/>).
		/// </summary>
		public static IntersectionResults PointInRegion(this IRegion3D region, IPoint3D point, double tolerance)
		{
			IntersectionResults result = GetPointPosition(region.Outline, point, tolerance, tolerance, false);
			if (result != IntersectionResults.Inside)
			{
				return result;
			}

			foreach (IPolyLine3D opening in region.Openings)
			{
				IntersectionResults inOpening = GetPointPosition(opening, point, tolerance, tolerance, true);
				if (inOpening == IntersectionResults.OnEdge)
				{
					return IntersectionResults.OnEdge;
				}

				if (inOpening == IntersectionResults.Inside)
				{
					return IntersectionResults.NoIntersection;
				}
			}

			return result;
		}
	}
}
