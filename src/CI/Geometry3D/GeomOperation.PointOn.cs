namespace CI.Geometry3D
{
	/// <summary>Where points lie against segments, polylines and regions.</summary>
	public static partial class GeomOperation
	{
		/// <summary>
		/// Where <paramref name="point"/> lies against <paramref name="polyline"/>: <see cref="IntersectionResults.OverlapAtTheEnd"/>
		/// within <paramref name="lengthTolerance"/> of a segment's end point (a vertex), <see cref="IntersectionResults.Point"/> on a
		/// segment (within <paramref name="distanceTolerance"/> of it), otherwise <see cref="IntersectionResults.NoIntersection"/>.
		/// </summary>
		public static IntersectionResults IsPointOn(IPolyLine3D polyline, IPoint3D point, double distanceTolerance, double lengthTolerance)
		{
			bool onSegment = false;
			foreach (ISegment3D segment in polyline.Segments)
			{
				if (Distance(point, segment.StartPoint) <= lengthTolerance || Distance(point, segment.EndPoint) <= lengthTolerance)
				{
					return IntersectionResults.OverlapAtTheEnd;
				}

				onSegment |= GetRelativePosition(segment, point, out _, lengthTolerance, distanceTolerance, false);
			}

			return onSegment ? IntersectionResults.Point : IntersectionResults.NoIntersection;
		}

		/// <summary>
		/// Whether <paramref name="point"/> lies within <paramref name="tolerance"/> of <paramref name="segment"/>, its position along
		/// the segment (<paramref name="relativePosition"/>, 0 start, 1 end) taken between the ends with the segment lengthened by
		/// <paramref name="tolerance"/> before its start (<paramref name="withExtensionAtStart"/>) or else past its end.
		/// </summary>
		public static bool IsPointOnSegmentRelative(ISegment3D segment, IPoint3D point, out double relativePosition, bool withExtensionAtStart, double tolerance)
		{
			double length = GetLength(segment);
			if (!GetRelativePosition(segment, point, out relativePosition, tolerance, tolerance, true) || length <= tolerance)
			{
				return false;
			}

			double slack = tolerance / length;
			return withExtensionAtStart ? relativePosition >= -slack && relativePosition <= 1 : relativePosition >= 0 && relativePosition <= 1 + slack;
		}

		/// <summary>
		/// Whether <paramref name="other"/> lies in <paramref name="region"/>: every vertex of its outline is inside the outline of
		/// <paramref name="region"/> (outside its openings) or on one of its boundaries, within 1e-6.
		/// </summary>
		public static bool Contains(this IRegion3D region, IRegion3D other)
		{
			if (other?.Outline == null || other.Outline.Count == 0)
			{
				return false;
			}

			foreach (ISegment3D segment in other.Outline.Segments)
			{
				IntersectionResults position = PointInRegion(region, segment.StartPoint, 1e-6);
				if (position != IntersectionResults.Inside && position != IntersectionResults.OnEdge)
				{
					return false;
				}
			}

			return true;
		}
	}
}
