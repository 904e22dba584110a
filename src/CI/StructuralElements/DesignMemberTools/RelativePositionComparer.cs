using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace CI.StructuralElements.DesignMemberTools
{
	/// <summary>
	/// Orders connection points along a design member: by the relative position (0 at its start,
	/// 1 at its end) where the plane through the point, normal to the member's first segment,
	/// crosses the axis of the member; a crossing outside the member counts as its nearer end.
	/// </summary>
	public class RelativePositionComparer : IComparer<IConnectionPoint>
	{
		private const double LengthTolerance = 0.000001;

		private readonly PlaneIntersectionOperation axis;

		private readonly Vector3D direction;

		public RelativePositionComparer(IDesignMember designMember)
		{
			// The axes of all 1D members of the design member are joined into one polyline.
			ISegment3D[] segments = designMember.GetMembers()?.OfType<IMember1D>().SelectMany(m => m.Geometry.Segments).ToArray() ?? new ISegment3D[0];
			if (segments.Length > 0)
			{
				axis = new PlaneIntersectionOperation(new PolyLine3D(segments));
				direction = StraightLine.CreateStraightLineFromPoints(segments[0].StartPoint, segments[0].EndPoint).Direction.ToVector3D();
			}
		}

		/// <summary>The relative position of the connection point along the design member.</summary>
		private double GetRelativePosition(IConnectionPoint connectionPoint)
		{
			if (axis == null)
			{
				return 0.0;
			}

			var intersection = new PlaneIntersectionOperation.PlaneIntersection();
			axis.Intersect(direction, connectionPoint.Center, ref intersection, LengthTolerance);
			if (intersection.Parameter < 0.0)
			{
				return 0.0;
			}

			return intersection.Parameter > 1.0 ? 1.0 : intersection.Parameter;
		}

		public int Compare(IConnectionPoint x, IConnectionPoint y)
		{
			if (ReferenceEquals(x, y))
			{
				return 0;
			}

			if (x == null)
			{
				return -1;
			}

			if (y == null)
			{
				return 1;
			}

			return GetRelativePosition(x).CompareTo(GetRelativePosition(y));
		}
	}
}
