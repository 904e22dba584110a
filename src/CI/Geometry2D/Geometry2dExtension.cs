using System.Collections.Generic;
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

		/// <summary>Vertex <paramref name="index"/> of the outline of <paramref name="region"/>: 0 its start point, i the end of segment i - 1.</summary>
		public static Point GetPoint(this IRegion2D region, int index) => index == 0 ? region.Outline.StartPoint : region.Outline.Segments[index - 1].EndPoint;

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

		/// <summary><paramref name="v"/> turned a quarter turn anticlockwise.</summary>
		public static Vector Perpendicular(this Vector v) => CI.Math.Vectors.Perpendicular(v);

		/// <summary>The vertices of the region: those of its outline, then those of each opening (a closing vertex equal to the start is not repeated).</summary>
		public static IEnumerator<Point> GetEnumerator(this IRegion2D region)
		{
			foreach (IPolyLine2D boundary in new[] { region.Outline }.Concat(region.Openings))
			{
				if (boundary == null)
				{
					continue;
				}

				yield return boundary.StartPoint;
				for (int i = 0; i < boundary.Segments.Count; i++)
				{
					Point end = boundary.Segments[i].EndPoint;
					if (i < boundary.Segments.Count - 1 || end != boundary.StartPoint)
					{
						yield return end;
					}
				}
			}
		}
	}
}
