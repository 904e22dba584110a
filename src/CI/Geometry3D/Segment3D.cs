using System;
using System.Collections.Generic;

namespace CI.Geometry3D
{
	/// <summary>A segment of a 3D polyline given by its end points; the base of the line and arc segments.</summary>
	[Serializable]
	public class Segment3D : ISegment3D
	{
		public Segment3D()
		{
		}

		public Segment3D(IPoint3D startPoint, IPoint3D endPoint)
		{
			StartPoint = startPoint;
			EndPoint = endPoint;
		}

		public IPoint3D StartPoint { get; set; }

		public IPoint3D EndPoint { get; set; }

		/// <summary>A copy of the segment of the same kind; with <paramref name="copyPoints"/> its points are copies too, otherwise it shares them.</summary>
		public virtual ISegment3D CloneSegment(bool copyPoints = true)
		{
			var clone = (Segment3D)MemberwiseClone();
			if (copyPoints)
			{
				clone.StartPoint = new Point3D(StartPoint);
				clone.EndPoint = new Point3D(EndPoint);
			}

			return clone;
		}

		/// <summary>Sets <paramref name="point"/> to the point at <paramref name="relativePosition"/> (0 start, 1 end); false, leaving it, when the position is off the segment.</summary>
		public bool GetPointOnSegment(double relativePosition, ref IPoint3D point)
		{
			if (relativePosition < -1e-9 || relativePosition > 1 + 1e-9)
			{
				return false;
			}

			point = GeomOperation.GetPointOnSegment(this, relativePosition);
			return true;
		}

		/// <summary>Adds where the plane through <paramref name="pointOnPlane"/> with <paramref name="normal"/> crosses the segment to <paramref name="intersections"/>; false when it does not within <paramref name="tolerance"/>.</summary>
		public bool GetPlaneIntersection(Vector3D normal, IPoint3D pointOnPlane, ref List<PlaneIntersectionOperation.PlaneIntersection> intersections, double tolerance)
		{
			var intersection = new PlaneIntersectionOperation.PlaneIntersection();
			if (!new PlaneIntersectionOperation(new PolyLine3D(new ISegment3D[] { this })).Intersect(normal, pointOnPlane, ref intersection, tolerance))
			{
				return false;
			}

			intersections.Add(intersection);
			return true;
		}

		/// <summary>Sets <paramref name="relativePosition"/> to where the perpendicular from <paramref name="point"/> meets the segment (0 start, 1 end, outside 0..1 beyond its ends).</summary>
		public bool GetPerpendigularAt(IPoint3D point, ref double relativePosition) => GeomOperation.GetRelativePosition(this, point, out relativePosition, 0, double.MaxValue, true);
	}
}
