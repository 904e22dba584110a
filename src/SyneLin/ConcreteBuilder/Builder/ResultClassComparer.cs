/*
 * Equality and ordering helpers for result classes and check positions. Two result classes match
 * when their load items and coefficients pair up one to one. Check positions are compared along
 * the absolute position, or within one member, with a 1e-4 tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Loading;
using CI;

namespace SyneLin.ConcreteBuilder.Builder
{
	/// <summary>
	/// comparer pro polymorfni resultClass
	/// </summary>
	internal class ResultClassComparerBase
	{
		/// <summary>
		/// kontrola ekvivalence resultclass, predpoklada se ze nejmensi zatezna se da primo porovnat
		/// </summary>
		/// <param name="rc1"></param>
		/// <param name="rc2"></param>
		/// <returns></returns>
		protected bool IsEqualsRC(IResultClass rc1, IResultClass rc2)
		{
			// Two nulls also return false, because this check runs before the reference
			// comparison.
			if (rc1 == null || rc2 == null)
				return false;
			if (rc1 == rc2)
				return true;
			if (rc1.Items.Count != rc2.Items.Count)
				return false;
			// Each match is removed from this copy so it cannot pair twice: items
			// (A,1),(A,1),(B,0.5) against (A,1),(B,0.5),(B,0.5) fail at the second A.
			var unmatchedItems = rc2.Items.ToList();
			foreach (var si1 in rc1.Items)
			{
				var found = false;
				foreach (var si2 in unmatchedItems)
				{
					if (IsEqualListItem(si1, si2))
					{
						unmatchedItems.Remove(si2);
						found = true;
						break;
					}
				}
				if (!found)
					return false;
			}
			return unmatchedItems.Count == 0;
		}

		private bool IsEqualListItem(ISelectionItemForResults si1, ISelectionItemForResults si2)
		{
			// Load items must be the same reference, and coefficients may differ by at most 1e-10.
			if (si1.LoadItem != si2.LoadItem)
				return false;
			if (!Extension.IsEqual(si1.Coeff, si2.Coeff, 1E-10))
				return false;

			return true;
		}
	}

	internal class ResultClassComparer : ResultClassComparerBase, IEqualityComparer<IResultClass>
	{
		public bool Equals(IResultClass rc1, IResultClass rc2)
		{
			return IsEqualsRC(rc1, rc2);
		}

		public int GetHashCode(IResultClass cd)
		{
			// Every result class hashes to 1, so Equals alone tells them apart.
			return 1;
		}
	}

	internal class CheckPositionEqualityComparer : IEqualityComparer<CheckPosition>
	{
		private bool withMember;
		public CheckPositionEqualityComparer()
		{
			this.withMember = false;
		}

		public CheckPositionEqualityComparer(bool withMember)
		{
			this.withMember = withMember;
		}

		public bool Equals(CheckPosition x, CheckPosition y)
		{
			// With withMember set, positions on different members never match, even at the same
			// member position.
			if (withMember)
			{
				if (x.Position.Member != y.Position.Member)
					return false;
				return x.Position.MemberPositionAbsolute.IsEqual(y.Position.MemberPositionAbsolute, 0.0001);
			}
			else
				return x.Position.PositionAbsolute.IsEqual(y.Position.PositionAbsolute, 0.0001);
		}

		public int GetHashCode(CheckPosition obj)
		{
			return 0;
		}
	}

	internal class CheckPositionComparer : IComparer<CheckPosition>
	{
		/// <summary>
		/// Positions within 1e-4 of each other compare as 0, so they count as equal when sorting.
		/// </summary>
		public int Compare(CheckPosition x, CheckPosition y)
		{
			if (x.Position.PositionAbsolute.IsLesser(y.Position.PositionAbsolute, 0.0001))
				return -1;
			else if (x.Position.PositionAbsolute.IsGreater(y.Position.PositionAbsolute, 0.0001))
				return 1;
			return 0;
		}
	}



}
