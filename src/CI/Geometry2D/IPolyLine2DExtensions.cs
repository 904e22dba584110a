using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>Operations on 2D polylines.</summary>
	public static class IPolyLine2DExtensions
	{
		/// <summary>The vertices of <paramref name="polyline"/>: its start point, then the end of each segment but a closing one that returns to the start.</summary>
		public static Polygon2D GetPoints(this IPolyLine2D polyline)
		{
			var points = new Polygon2D(polyline.Segments.Count + 1) { polyline.StartPoint };
			foreach (ISegment2D segment in polyline.Segments)
			{
				points.Add(segment.EndPoint);
			}

			if (points.Count > 1 && points[points.Count - 1] == points[0])
			{
				points.RemoveAt(points.Count - 1);
			}

			return points;
		}

		/// <summary>
		/// Moves <paramref name="polyline"/> by <paramref name="offset"/>: its start point, the end of each segment and the middle
		/// point of each arc. With <paramref name="copy"/> a moved copy is returned and the polyline is left as it is; otherwise
		/// the polyline itself is moved and returned.
		/// </summary>
		public static IPolyLine2D Move(this IPolyLine2D polyline, Vector offset, bool copy)
		{
			IPolyLine2D result = copy ? polyline.Clone() : polyline;
			result.StartPoint += offset;
			foreach (ISegment2D segment in result.Segments)
			{
				segment.EndPoint += offset;
				if (segment is CircularArcSegment2D arc)
				{
					arc.Point += offset;
				}
			}

			return result;
		}
	}
}
