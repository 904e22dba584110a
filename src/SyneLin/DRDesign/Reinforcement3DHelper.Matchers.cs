/*
 * Supplies small predicate objects for Reinforcement3DHelper: one tests dictionary entries against
 * a stored point, the other tests member parts and model groups against a stored kind or part.
 */
using CI.GraphicModel;
using CI.StructuralElements;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesign
{
	public static partial class Reinforcement3DHelper
	{
		private sealed class VectorMatcher
		{
			public Vector Point;

			internal bool MatchesPoint(KeyValuePair<Vector, IList<int>> entry)
			{
				// Returns true when comparing Point with the entry's key at tolerance 1E-06 gives
				// a nonzero result.
				return SingletonHolder0153.Compare(Point, SingletonHolder011.GetKey(ref entry), 1E-06) != 0;
			}

			internal bool MatchesPointAlternate(KeyValuePair<Vector, IList<int>> entry)
			{
				return SingletonHolder0153.Compare(Point, SingletonHolder011.GetKey(ref entry), 1E-06) != 0;
			}
		}

		private sealed class MemberFilter
		{
			public int ExpectedKind;

			public MemberPart Part;

			/// <summary>
			/// Filled on first use of HasMatchingMemberAttribute, so later calls reuse one
			/// delegate.
			/// </summary>
			public Func<ModelBase, bool> CachedPredicate;

			internal bool HasExpectedKind(MemberPart memberPart)
			{
				return GildedHarborHolder.GetKind(memberPart) == ExpectedKind;
			}

			internal bool HasMatchingMemberAttribute(Model3DGroup group)
			{
				IList<ModelBase> children = SingletonHolder11914.GetChildren(group);
				Func<ModelBase, bool> predicate = CachedPredicate;
				if (predicate == null)
				{
					predicate = (CachedPredicate = new Func<ModelBase, bool>(IsSameKindAsPart));
				}
				// True only if some child shares Part's kind and the group carries a
				// Member1DAttribute; no children gives false.
				return children.Any(predicate) && group.HasAttribute<Member1DAttribute>();
			}

			internal bool IsSameKindAsPart(ModelBase model)
			{
				return GildedHarborHolder.GetKind(model) == GildedHarborHolder.GetKind(Part);
			}
		}
	}
}
