using System.Collections.Generic;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>Computes the area and the centroid of 2D regions; arcs are followed by short chords and openings taken out.</summary>
	public class Region2DCharacteristics
	{
		private const int ArcSteps = 72;

		/// <summary>Area (openings taken out) and centroid of <paramref name="region"/>.</summary>
		public CI.Geometry2D.Characteristics.Characteristics GetCharacteristics(IRegion2D region)
		{
			double area = 0, sx = 0, sy = 0;
			void Add(IPolyLine2D polyline, bool outline)
			{
				List<Point> points = Discretize(polyline);
				double a = 0, mx = 0, my = 0;
				for (int i = 0; i < points.Count; i++)
				{
					Point p = points[i], q = points[(i + 1) % points.Count];
					double cross = p.X * q.Y - q.X * p.Y;
					a += cross / 2;
					mx += (p.X + q.X) * cross / 6;
					my += (p.Y + q.Y) * cross / 6;
				}

				// whatever way a boundary runs, the outline adds and an opening takes away
				double sign = (a < 0 ? -1 : 1) * (outline ? 1 : -1);
				area += sign * a;
				sx += sign * mx;
				sy += sign * my;
			}

			if (region?.Outline != null)
			{
				Add(region.Outline, true);
				foreach (IPolyLine2D opening in region.Openings)
				{
					Add(opening, false);
				}
			}

			return new CI.Geometry2D.Characteristics.Characteristics
			{
				Area = area,
				CentroidX = area != 0 ? sx / area : 0,
				CentroidY = area != 0 ? sy / area : 0,
			};
		}

		private static List<Point> Discretize(IPolyLine2D polyline)
		{
			var points = new List<Point> { polyline.StartPoint };
			Point start = polyline.StartPoint;
			foreach (ISegment2D segment in polyline.Segments)
			{
				if (segment is CircularArcSegment2D)
				{
					for (int i = 1; i < ArcSteps; i++)
					{
						points.Add(segment.GetPointOnSegment(ref start, (double)i / ArcSteps));
					}
				}

				points.Add(segment.EndPoint);
				start = segment.EndPoint;
			}

			if (points.Count > 1 && (points[points.Count - 1] - points[0]).Length < 1e-12)
			{
				points.RemoveAt(points.Count - 1);
			}

			return points;
		}
	}
}
