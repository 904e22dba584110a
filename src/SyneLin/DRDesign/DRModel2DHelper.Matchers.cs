/*
 * Predicate objects that act as filters over a 2D design model. Each sealed class keeps the values
 * its test needs in public fields, and its method compares one candidate (a member part, link,
 * wall, segment, group, point, tendon or loaded area) against them. Callers must set those fields
 * before passing the method on as a predicate, because every call reads them. Several tests
 * compare by object identity, and two geometric ones pass fields by reference, so the called
 * helpers can write back into the matcher.
 */
using CI.Geometry2D;
using CI.StructuralElements;
using CI.StructuralElements.Attributes;
using SyneLin.DRDesign.Wrapper;
using System;

namespace SyneLin.DRDesign
{
	public static partial class DRModel2DHelper
	{
		private sealed partial class CommonRefLineMemberFilter
		{
			internal bool MatchesIndex(MemberPart memberPart)
			{
				return Singletons.GildedHarborHolder.GetKind(memberPart) == expectedIndex;
			}
		}

		private sealed class SupportPointMatcher
		{
			public PointSupport2D support;

			/// <summary>
			/// True only when both lookups return the very same object; equal but distinct
			/// instances do not match.
			/// </summary>
			internal bool MatchesSupport(Point2DLink link)
			{
				return ReferenceEquals(Singletons.ValueHolder58.Invoke(link), Singletons.InstanceHolder0895.Invoke(support));
			}
		}

		private sealed class WallLineMatcher
		{
			public CommonRefLineData lineData;

			internal bool MatchesWall(Wall2D wall)
			{
				return Singletons.ValueHolder15.Invoke(lineData, Singletons.GildedHarborHolder.GetKind(wall));
			}
		}

		private sealed class SegmentNearMatcher
		{
			public SegmentLine2D segment;
			public int segmentIndex;

			internal bool IsNearSegment(ISegment2D candidate)
			{
				// segmentIndex is passed by reference, so a value the call writes stays in the
				// field and is seen by the next candidate; 0.0001 is the tolerance sent with the
				// candidate's derived point.
				return Singletons.InstanceHolder0455.Evaluate(Singletons.SharedToken115.Invoke(segment), Singletons.Holder0052.Evaluate(Singletons.SharedToken129.Invoke(candidate)), ref segmentIndex, 0.0001);
			}
		}

		private sealed class SectionProbe
		{
			public Section1DAttribute sectionAttribute;
			public System.Windows.Point origin;
			public System.Windows.Vector direction;
			public double minOffset;
			public double maxOffset;
			public Func<System.Windows.Point, bool> bodyPointTest;
			public Func<System.Windows.Point, bool> edgePointTest;
			public Func<System.Windows.Point, bool> endPointTest;

			/// <summary>
			/// A group without Member1DAttribute gives false both here and in IsNotSectionMember,
			/// so the two are not complements: such a group matches neither.
			/// </summary>
			internal bool IsSectionMember(Model2DGroup group)
			{
				if (group.HasAttribute<Member1DAttribute>())
				{
					return ReferenceEquals(group, Singletons.SingletonHolder10210.Invoke(sectionAttribute));
				}
				return false;
			}

			internal bool IsNotSectionMember(Model2DGroup group)
			{
				if (group.HasAttribute<Member1DAttribute>())
				{
					return !ReferenceEquals(group, Singletons.SingletonHolder10210.Invoke(sectionAttribute));
				}
				return false;
			}

			internal bool IsWithinSectionBand(System.Windows.Point candidate)
			{
				System.Windows.Point point = candidate;
				// The candidate is copied to a local because the helper takes it by reference,
				// together with the probe's origin and direction; the helper's result is then
				// checked against minOffset and maxOffset.
				return Singletons.EmberHandle.Evaluate(Singletons.SingletonHolder0126.Evaluate(ref origin, ref direction, ref point), minOffset, maxOffset);
			}

			internal bool IsWithinSectionStrip(System.Windows.Point candidate)
			{
				System.Windows.Point point = candidate;
				return Singletons.EmberHandle.Evaluate(Singletons.SingletonHolder0126.Evaluate(ref origin, ref direction, ref point), minOffset, maxOffset);
			}

			internal bool IsWithinSectionSlab(System.Windows.Point candidate)
			{
				System.Windows.Point point = candidate;
				return Singletons.EmberHandle.Evaluate(Singletons.SingletonHolder0126.Evaluate(ref origin, ref direction, ref point), minOffset, maxOffset);
			}
		}

		private sealed class MemberSearchContext
		{
			public Member1DAttribute memberAttribute;
			public SectionProbe sectionFilter;
			public Func<ISegment2D, bool> segmentTest;

			/// <summary>
			/// Needs sectionFilter to be set, since its origin, direction and offsets are read
			/// directly; the member test with tolerance 1e-06 runs only after the point passes the
			/// section check.
			/// </summary>
			internal bool MatchesSectionSegment(ISegment2D segment)
			{
				System.Windows.Point point = Singletons.Holder0052.Evaluate(Singletons.SharedToken129.Invoke(segment));
				if (Singletons.EmberHandle.Evaluate(Singletons.SingletonHolder0126.Evaluate(ref sectionFilter.origin, ref sectionFilter.direction, ref point), sectionFilter.minOffset, sectionFilter.maxOffset))
				{
					return Singletons.LanternStub.Evaluate(Singletons.SlotHolder105.Invoke(memberAttribute), ref point, true, 1e-06);
				}
				return false;
			}
		}

		private sealed class SupportLinkMatcher
		{
			public PointSupport2D support;

			internal bool MatchesSupportLink(Point2DLink link)
			{
				return ReferenceEquals(Singletons.ValueHolder58.Invoke(link), Singletons.InstanceHolder0895.Invoke(support));
			}

			internal bool MatchesSupportSegment(SegmentLine2D segment)
			{
				// Uses the same identity rule as MatchesSupportLink, but compares the support's
				// counterpart with what the segment yields instead of what a link yields.
				return ReferenceEquals(Singletons.SupportSegmentHolder.Invoke(segment), Singletons.InstanceHolder0895.Invoke(support));
			}
		}

		private sealed class TendonCaseMatcher
		{
			public IDRCalcCase2D calcCase;

			internal bool MatchesTendonCase(ITendon2D tendon)
			{
				// Uses == rather than ReferenceEquals, so the tendon's value and the calc case's
				// value are compared with whatever equality that operator gives.
				return Singletons.InstanceHolder0535.Invoke(tendon) == Singletons.SelfInstanceHolder017.Invoke(calcCase);
			}
		}

		private sealed class PointLoadAreaMatcher
		{
			public PointLoadImpulse2D pointLoad;

			internal bool MatchesPointLoadArea(PartiallyLoadedArea2D area)
			{
				return ReferenceEquals(Singletons.RulerMark.Invoke(area), Singletons.SingletonHolder0537.Invoke(pointLoad));
			}
		}

		private sealed class TendonGroupMatcher
		{
			public Tendon2D tendon;

			internal bool MatchesTendonGroup(Model2DGroup group)
			{
				// The && short-circuits, so the PrestressingTendonDataWrp lookup runs only for
				// groups that pass the tendon test, and both conditions must hold.
				return Singletons.SingletonHolder06210.Invoke(Singletons.SingletonHolder1202.Invoke(group), tendon) && group.GetAttribute<PrestressingTendonDataWrp>() != null;
			}
		}
	}
}
