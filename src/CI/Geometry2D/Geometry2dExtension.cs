using System.Linq;
using System.Windows;
using PrideZa.CssData.Conversion;
using PrideZa.CssShapes.Conversion;

namespace CI.Geometry2D
{
	/// <summary>
	/// Helpers for 2D polylines and regions: creation, clipping set-up and conversion between
	/// <see cref="IRegion2D"/> and the SVG-style <see cref="SyneLin.GeometricItems.Region"/>.
	/// </summary>
	public static class Geometry2dExtension
	{
		public static PolyLine2D InitPolyLine(int capacity) => new PolyLine2D(capacity);

		public static ClipperController InitClipper(double arcStep, double scale, bool strictlySimple) => new ClipperController(arcStep, scale, strictlySimple);

		/// <summary>The region as an <see cref="IRegion2D"/> (outline and openings).</summary>
		public static IRegion2D ToNative(this SyneLin.GeometricItems.Region region)
		{
			var shape = new PrideZa.CssData.Shapes.Region(SMToShapeConverter.ConvertPolyline(region.Outline), region.Openings.Select(SMToShapeConverter.ConvertPolyline).ToList(), 0);
			return shape.ToIRegion2D();
		}

		/// <summary>The region in the SVG-style form of the geometric items.</summary>
		public static SyneLin.GeometricItems.Region ToSyneLinRegion(IRegion2D region)
		{
			PrideZa.CssData.Shapes.Region shape = region.ToRegion();
			return new SyneLin.GeometricItems.Region
			{
				Outline = SMConvert.ConvertPolyline(shape.Outline),
				Openings = shape.Openings.Select(SMConvert.ConvertPolyline).ToList(),
			};
		}

		/// <summary>
		/// Turns the closed <paramref name="polyline"/> so that it starts at its vertex nearest the
		/// start point of <paramref name="reference"/>; the shape and direction stay.
		/// </summary>
		public static void MatchStartPoint(IPolyLine2D polyline, IPolyLine2D reference)
		{
			int count = polyline.Segments.Count;
			int best = -1;
			double bestDistance = (polyline.StartPoint - reference.StartPoint).LengthSquared;
			for (int i = 0; i < count; i++)
			{
				double distance = (polyline.Segments[i].EndPoint - reference.StartPoint).LengthSquared;
				if (distance < bestDistance)
				{
					best = i;
					bestDistance = distance;
				}
			}

			if (best < 0 || best == count - 1)
			{
				return;
			}

			var segments = polyline.Segments.Skip(best + 1).Concat(polyline.Segments.Take(best + 1)).ToList();
			polyline.StartPoint = polyline.Segments[best].EndPoint;
			polyline.Segments.Clear();
			foreach (ISegment2D segment in segments)
			{
				polyline.Segments.Add(segment);
			}
		}
	}
}
