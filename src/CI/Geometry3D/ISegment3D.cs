using System.Collections.Generic;

namespace CI.Geometry3D
{
	/// <summary>A segment of a 3D polyline.</summary>
	public interface ISegment3D
	{
		IPoint3D StartPoint { get; set; }

		IPoint3D EndPoint { get; set; }

		/// <summary>A copy of the segment of the same kind; with <paramref name="copyPoints"/> its points are copies too, otherwise it shares them.</summary>
		ISegment3D CloneSegment(bool copyPoints = true);

		/// <summary>Sets <paramref name="point"/> to the point at <paramref name="relativePosition"/> (0 start, 1 end); false, leaving it, when the position is off the segment.</summary>
		bool GetPointOnSegment(double relativePosition, ref IPoint3D point);

		/// <summary>Adds where the plane through <paramref name="pointOnPlane"/> with <paramref name="normal"/> crosses the segment to <paramref name="intersections"/>; false when it does not within <paramref name="tolerance"/>.</summary>
		bool GetPlaneIntersection(Vector3D normal, IPoint3D pointOnPlane, ref List<PlaneIntersectionOperation.PlaneIntersection> intersections, double tolerance);

		/// <summary>Sets <paramref name="relativePosition"/> to where the perpendicular from <paramref name="point"/> meets the segment (0 start, 1 end, outside 0..1 beyond its ends).</summary>
		bool GetPerpendigularAt(IPoint3D point, ref double relativePosition);
	}
}
