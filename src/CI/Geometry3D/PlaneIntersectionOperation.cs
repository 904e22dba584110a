using System;
using System.Linq;

namespace CI.Geometry3D
{
	/// <summary>Finds where a plane crosses a polyline, as a relative position along its length.</summary>
	public class PlaneIntersectionOperation
	{
		private readonly IPolyLine3D polyline;

		public PlaneIntersectionOperation(IPolyLine3D polyline)
		{
			this.polyline = polyline;
		}

		/// <summary>A crossing of a plane and the polyline.</summary>
		[Serializable]
		public class PlaneIntersection
		{
			/// <summary>Relative position along the polyline (0 start, 1 end; outside 0..1 on its extension).</summary>
			public double Parameter { get; private set; }

			public void SetParameter(double parameter) => Parameter = parameter;

			/// <summary>The crossing point; null when the plane misses the polyline.</summary>
			public IPoint3D Intersection { get; set; }

			private ISegment3D segment;
			private double spanPosition;

			/// <summary>The segment of the polyline that the plane crosses; null when it misses.</summary>
			public ISegment3D GetSegment() => segment;

			/// <summary>Relative position of the crossing on <see cref="GetSegment"/> (0 its start, 1 its end).</summary>
			public double GetSpanPos() => spanPosition;

			public void SetSegment(ISegment3D crossed, double position)
			{
				segment = crossed;
				spanPosition = position;
			}
		}

		/// <summary>
		/// Where the plane through <paramref name="pointOnPlane"/> with <paramref name="normal"/> first crosses the polyline: true with
		/// <paramref name="intersection"/> set when it does within <paramref name="tolerance"/>; otherwise false with the parameter where
		/// the plane meets the chord from the start to the end, extended (unchanged when the chord is parallel to it).
		/// </summary>
		public bool Intersect(Vector3D normal, IPoint3D pointOnPlane, ref PlaneIntersection intersection, double tolerance)
		{
			Vector3D n = normal.Normalize;
			double Distance(IPoint3D p) => GeomOperation.Subtract(p, pointOnPlane) | n;
			double total = polyline.GetLength(), run = 0;
			if (polyline.Segments.Count == 0 || total <= 0)
			{
				return false;
			}

			foreach (ISegment3D segment in polyline.Segments)
			{
				double length = GeomOperation.GetLength(segment);
				double ds = Distance(segment.StartPoint), de = Distance(segment.EndPoint);
				if (System.Math.Abs(ds) <= tolerance)
				{
					intersection.SetParameter(run / total);
					intersection.Intersection = segment.StartPoint;
					intersection.SetSegment(segment, 0);
					return true;
				}

				if (ds * de < 0 || System.Math.Abs(de) <= tolerance)
				{
					// bisection along the segment (straight or arc) between the sides of the plane
					double lo = 0, hi = 1;
					for (int k = 0; k < 60; k++)
					{
						double mid = (lo + hi) / 2;
						if (Distance(GeomOperation.GetPointOnSegment(segment, mid)) * ds > 0)
						{
							lo = mid;
						}
						else
						{
							hi = mid;
						}
					}

					intersection.SetParameter((run + length * (lo + hi) / 2) / total);
					intersection.Intersection = GeomOperation.GetPointOnSegment(segment, (lo + hi) / 2);
					intersection.SetSegment(segment, (lo + hi) / 2);
					return true;
				}

				run += length;
			}

			double start = Distance(polyline.Segments.First().StartPoint), end = Distance(polyline.Segments.Last().EndPoint);
			if (start != end)
			{
				intersection.SetParameter(start / (start - end));
			}

			return false;
		}
	}
}
