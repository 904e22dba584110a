using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
	public partial class CutCommand
	{
		/// <summary>
		/// Whether the segment lies on the plate: both of its end points are no farther from the
		/// plate's centre plane than half the plate thickness (plus tolerance). firstPoint and
		/// secondPoint are the segment's end points projected along the plate normal onto the
		/// centre plane.
		/// </summary>
		internal static bool IsSegmentOnPlate(IPlate plate, ILineSegment3D segment, IPoint3D firstPoint, IPoint3D secondPoint, double tolerance)
		{
			double limit = plate.Thickness / 2d + tolerance;
			double firstDistance = GeometryTools.Subtract(segment.StartPoint, firstPoint).Magnitude;
			double secondDistance = GeometryTools.Subtract(segment.EndPoint, secondPoint).Magnitude;
			return firstDistance <= limit && secondDistance <= limit;
		}

		/// <summary>
		/// The part of the segment, projected along the plate normal onto the plate's centre plane,
		/// that lies inside the plate outline: its two end points, in the direction of the segment.
		/// A given point (firstPoint for the start, secondPoint for the end) is an end known to lie
		/// inside the outline and is kept; for a null one the projected segment end is taken, and
		/// where that end lies outside, the span ends where the projected segment crosses the
		/// outline. The list is empty when both projected ends lie outside.
		/// </summary>
		internal static List<WM.Point3D> GetIntersectionPoints(IPlate plate, ILineSegment3D segment, IPoint3D firstPoint, IPoint3D secondPoint)
		{
			WM.Point3D start = firstPoint != null ? GeometryTools.PointToMedia3D(firstPoint) : ProjectOnCenterPlane(plate, segment.StartPoint);
			WM.Point3D end = secondPoint != null ? GeometryTools.PointToMedia3D(secondPoint) : ProjectOnCenterPlane(plate, segment.EndPoint);
			bool startInside = firstPoint != null || IsInsideOutline(plate, start);
			bool endInside = secondPoint != null || IsInsideOutline(plate, end);

			var points = new List<WM.Point3D>(2);
			if (startInside && endInside)
			{
				points.Add(start);
				points.Add(end);
			}
			else if (startInside)
			{
				points.Add(start);
				points.Add(FindOutlineCrossing(plate, start, end));
			}
			else if (endInside)
			{
				points.Add(FindOutlineCrossing(plate, end, start));
				points.Add(end);
			}

			return points;
		}

		private static WM.Point3D ProjectOnCenterPlane(IPlate plate, IPoint3D point)
		{
			StraightLine line = new StraightLine { Point = GeometryTools.PointToMedia3D(point), Direction = plate.CenterPlane.NormalVector };
			return GeometryTools.GetIntersection(plate.CenterPlane, ref line);
		}

		private static bool IsInsideOutline(IPlate plate, WM.Point3D point)
		{
			return GeometryTools.GetPointPosition(plate.Region.Outline, GeometryTools.ToIPoint3D(point), 0.001, 0.0001, false) == IntersectionResults.Inside;
		}

		/// <summary>
		/// The point where the line from inside (a point inside the outline) to outside (a point
		/// outside it) leaves the plate outline, found by halving the interval down to 1e-6 of its
		/// length.
		/// </summary>
		private static WM.Point3D FindOutlineCrossing(IPlate plate, WM.Point3D inside, WM.Point3D outside)
		{
			WM.Vector3D direction = outside - inside;
			double low = 0d;
			double high = 1d;
			while (high - low > 1e-6)
			{
				double middle = (low + high) / 2d;
				if (IsInsideOutline(plate, inside + direction * middle))
				{
					low = middle;
				}
				else
				{
					high = middle;
				}
			}

			return inside + direction * low;
		}
	}
}
