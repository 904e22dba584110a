using System.Linq;
using System.Windows.Media;

namespace CI.Geometry2D
{
	/// <summary>
	/// Transforms of regions by an affine matrix (rotation, translation, scale).
	/// </summary>
	public static class Region2DTransform
	{
		/// <summary>
		/// A copy of <paramref name="region"/> with every point of its outline and openings
		/// transformed by <paramref name="matrix"/>.
		/// </summary>
		public static IRegion2D Transform(this IRegion2D region, ref Matrix matrix)
		{
			Matrix m = matrix;
			return new Region2D(Transform(region.Outline, m), region.Openings.Select(o => Transform(o, m)));
		}

		/// <summary>A copy of <paramref name="polyline"/> with every point transformed by <paramref name="matrix"/>.</summary>
		public static PolyLine2D Transform(this IPolyLine2D polyline, ref Matrix matrix) => new PolyLine2D(Transform(polyline, matrix));

		private static IPolyLine2D Transform(IPolyLine2D polyline, Matrix matrix)
		{
			if (polyline == null)
			{
				return null;
			}

			IPolyLine2D result = polyline.Clone();
			result.StartPoint = matrix.Transform(result.StartPoint);
			foreach (ISegment2D segment in result.Segments)
			{
				segment.EndPoint = matrix.Transform(segment.EndPoint);
				if (segment is CircularArcSegment2D arc)
				{
					arc.Point = matrix.Transform(arc.Point);
				}
			}

			return result;
		}
	}
}
