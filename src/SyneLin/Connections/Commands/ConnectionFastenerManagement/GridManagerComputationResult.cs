/*
 * Holds a point list and a center point, and tests whether a point lies within 0.1 of a segment
 * joining consecutive points.
 */
using CI.Geometry3D;
using System.Collections.Generic;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	public class GridManagerComputationResult
	{
		public List<IPoint3D> Points { get; set; }
		public IPoint3D CenterPoint { get; set; }

		public bool IsPointOnRowLine(IPoint3D point)
		{
			// CenterPoint.Y serves as the segment count: Y = 3 tests Points[0]-[1], [1]-[2] and
			// [2]-[3], so Points needs at least four entries, and a fractional Y such as 2.5 still
			// runs i = 0, 1, 2.
			for (int i = 0; i < CenterPoint.Y; i++)
			{
				ISegment3D colSegment = new LineSegment3D(Points[i], Points[i + 1]);
				if (point.IsOnTheSegment(colSegment, 0.1))
					return true;
			}
			return false;
		}
	}
}
