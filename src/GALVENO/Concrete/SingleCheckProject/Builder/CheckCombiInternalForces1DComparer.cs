/*
 * Two equality comparers, for the 1D and the simple 1D records, judge items only by calling Equals
 * on their IntForce values; the same reference counts as equal and exactly one null as unequal.
 */
using System.Collections.Generic;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	internal class CheckCombiInternalForces1DComparer : IEqualityComparer<CheckCombiInternalForces1D>
	{
		#region IEqualityComparer<CheckCombiInternalForces1D> Members

		public bool Equals(CheckCombiInternalForces1D x, CheckCombiInternalForces1D y)
		{
			if (object.ReferenceEquals(x, y))
				return true;

			if (x == null || y == null)
				return false;

			return x.IntForce.Equals(y.IntForce);
		}

		public int GetHashCode(CheckCombiInternalForces1D x)
		{
			// Every non-null item hashes to 1, so hash-based sets and Distinct put all items in
			// one bucket and rely on Equals alone.
			if (x == null) return 0;
			return 1;
		}

		#endregion
	}

	internal class SimpleCheckCombiInternalForces1DComparer : IEqualityComparer<SimpleCheckCombiInternalForces1D>
	{
		#region IEqualityComparer<CheckCombiInternalForces1D> Members

		public bool Equals(SimpleCheckCombiInternalForces1D x, SimpleCheckCombiInternalForces1D y)
		{
			if (object.ReferenceEquals(x, y))
				return true;

			if (x == null || y == null)
				return false;

			return x.IntForce.Equals(y.IntForce);
		}

		public int GetHashCode(SimpleCheckCombiInternalForces1D x)
		{
			if (x == null) return 0;
			return 1;
		}

		#endregion
	}
}
