using CI.GiCL2D;

namespace CI.Geometry2D
{
	/// <summary>Converts 2D geometry to drawing paths.</summary>
	public static class ConvertorGeometry2DToPath2D
	{
		/// <summary>The outline of the region followed by its openings.</summary>
		public static Path2D Convert(IRegion2D region, bool closed = true)
		{
			var path = Convert(region.Outline, closed);
			foreach (var opening in region.Openings)
				path.AddRange(Convert(opening, closed));
			return path;
		}

		/// <summary>A path of one polyline; arcs stay arcs.</summary>
		public static Path2D Convert(IPolyLine2D polyline, bool closed)
		{
			var result = new Path2D.Polyline { Begin = polyline.StartPoint, IsClosed = closed };
			foreach (var segment in polyline.Segments)
			{
				if (segment is CircularArcSegment2D arc)
					result.Segments.Add(new Path2D.ArcSegment { End = arc.EndPoint, Middle = arc.Point });
				else
					result.Segments.Add(new Path2D.LineSegment { End = segment.EndPoint });
			}

			return new Path2D { result };
		}
	}
}
