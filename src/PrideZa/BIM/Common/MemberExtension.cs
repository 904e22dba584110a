using CI.Geometry3D;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// Choice of the bearing member among the members meeting at a node.
	/// </summary>
	public static class MemberExtension
	{
		/// <summary>
		/// The bearing member: members offered as bearing candidates go first; among them a member running through
		/// the node goes before one ending there, then the larger cross-section. The default tuple when there is no member.
		/// </summary>
		public static (Member member, bool setAsBearing) FindBearingMember(this IEnumerable<(Member member, bool setAsBearing)> members, ItemsSorter.Node node)
		{
			return members.Where(m => m.member != null)
				.OrderByDescending(m => m.setAsBearing)
				.ThenByDescending(m => RunsThrough(m.member, node.Point))
				.ThenByDescending(m => m.member.Bounding.IsEmpty ? 0.0 : m.member.Bounding.Width * m.member.Bounding.Height)
				.FirstOrDefault();
		}

		/// <summary>
		/// The primary member (flag set) whose axis is nearest to the node; of equally near ones the last. The default tuple
		/// when there is no primary member.
		/// </summary>
		public static (Member, bool) GetLastPrimary(IEnumerable<(Member, bool)> members, ItemsSorter.Node node)
		{
			(Member, bool) result = default;
			double nearest = double.MaxValue;
			foreach ((Member, bool) m in members.Where(m => m.Item1 != null && m.Item2))
			{
				double distance = ItemsSorter.DistanceToSegment(node.Point, m.Item1.Begin, m.Item1.End);
				if (distance <= nearest)
				{
					nearest = distance;
					result = m;
				}
			}

			return result;
		}

		private static bool RunsThrough(Member member, Point3D point)
		{
			double tolerance = Math.Max(member.Size, 1e-6);
			return ItemsSorter.Distance(point, member.Begin) > tolerance && ItemsSorter.Distance(point, member.End) > tolerance;
		}
	}
}
