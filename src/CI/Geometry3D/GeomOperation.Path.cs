namespace CI.Geometry3D
{
	/// <summary>Positions and local systems along 3D polylines and their segments.</summary>
	public static partial class GeomOperation
	{
		/// <summary>
		/// The segment at a relative position (0 start, 1 end) of the length of a polyline, with the
		/// relative position on it and its index. The segment after is given only when the position
		/// falls on the vertex it shares with the segment before (relative position 0 on it); the
		/// unset outputs are null, 0 and -1.
		/// </summary>
		public static void GetRelativePosInSegment(this IPolyLine3D polyline, double relativePosition,
			out ISegment3D segmentBefore, out double relativePositionBefore, out int segmentIndexBefore,
			out ISegment3D segmentAfter, out double relativePositionAfter, out int segmentIndexAfter)
		{
			segmentBefore = null; relativePositionBefore = 0; segmentIndexBefore = -1;
			segmentAfter = null; relativePositionAfter = 0; segmentIndexAfter = -1;
			double total = GetLength(polyline);
			if (System.Math.Abs(total) <= 1e-9)
			{
				return;
			}

			double run = 0;
			for (int i = 0; i < polyline.Count; i++)
			{
				ISegment3D segment = polyline[i];
				double length = GetLength(segment);
				double before = run;
				run += length;
				double positionMax = run / total;
				if (relativePosition <= positionMax + 1e-10)
				{
					segmentBefore = segment;
					segmentIndexBefore = i;
					relativePositionBefore = length > 0 ? (relativePosition * total - before) / length : 0;
					if (i < polyline.Count - 1 && System.Math.Abs(relativePosition - positionMax) <= 1e-9)
					{
						segmentAfter = polyline[i + 1];
						segmentIndexAfter = i + 1;
					}

					return;
				}
			}
		}

		/// <summary>
		/// The local system at a relative position (0 start, 1 end) on a segment: X along the
		/// segment (its tangent on an arc), Y horizontal (global Z x X), or global Y where X is
		/// vertical, and Z = X x Y.
		/// </summary>
		public static Matrix44 GetLCSOnPosInSegment(this ISegment3D segment, double relativePosition)
		{
			IPoint3D origin = GetPointOnSegment(segment, relativePosition);
			Vector3D x;
			if (segment is IArcSegment3D arc && TryGetArc(arc, out _, out _, out double sweep, out Vector3D u, out Vector3D w))
			{
				double a = sweep * relativePosition;
				x = (w * System.Math.Cos(a) - u * System.Math.Sin(a)).Normalize;
			}
			else
			{
				x = Subtract(segment.EndPoint, segment.StartPoint).Normalize;
			}

			Vector3D y = System.Math.Abs(x.DirectionX) < 1e-10 && System.Math.Abs(x.DirectionY) < 1e-10 ? new Vector3D(0, 1, 0) : (new Vector3D(0, 0, 1) * x).Normalize;
			return new Matrix44(origin, x, y, x * y);
		}
	}
}
