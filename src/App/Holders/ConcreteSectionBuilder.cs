/*
 * Supplies equality and ordering rules for result classes and check positions, for use by hashed
 * collections and sorting. Result classes defer to the inherited AreEqual. Check positions are
 * matched and ordered by passing values read through Holder0872 to check helpers with a 0.0001
 * argument. In per-object mode, positions match only within one object.
 */
namespace App.Holders
{
	internal class ResultClassEqualityComparer : ResultClassComparerBase, System.Collections.Generic.IEqualityComparer<GALVENO.StructModel.Loading.IResultClass> {
		public ResultClassEqualityComparer() {
		}
		public bool Equals(GALVENO.StructModel.Loading.IResultClass rc1, GALVENO.StructModel.Loading.IResultClass rc2) {
			return AreEqual(rc1, rc2);
		}
		public int GetHashCode(GALVENO.StructModel.Loading.IResultClass cd) {
			// A constant hash puts every result class in one bucket, so hashed collections decide
			// sameness through AreEqual alone.
			return 1;
		}
	}

	internal class CheckPositionToleranceComparer : System.Collections.Generic.IEqualityComparer<SyneLin.ConcreteBuilder.Builder.CheckPosition> {
		private bool comparePerObject;

		public CheckPositionToleranceComparer() {
            comparePerObject = false;
		}

		public CheckPositionToleranceComparer(bool comparePerObject) {
            this.comparePerObject = comparePerObject;
		}

		public bool Equals(SyneLin.ConcreteBuilder.Builder.CheckPosition x, SyneLin.ConcreteBuilder.Builder.CheckPosition y) {
			// Per-object mode rejects positions from different objects before comparing their X
			// values; otherwise the InstanceHolder0982 value is compared.
			if (comparePerObject) {
				if (ObjectIdentity.Get(Holder0872.Get(x)) != ObjectIdentity.Get(Holder0872.Get(y)))
					return false;
				return HollowCabinHolder.Check(XCoordinateAccessor.Get(Holder0872.Get(x)), XCoordinateAccessor.Get(Holder0872.Get(y)), 0.0001);
			}
			return HollowCabinHolder.Check(InstanceHolder0982.Get(Holder0872.Get(x)), InstanceHolder0982.Get(Holder0872.Get(y)), 0.0001);
		}

		public int GetHashCode(SyneLin.ConcreteBuilder.Builder.CheckPosition obj) {
			// Returning zero for every position leaves matching to Equals, whose checks take a
			// 0.0001 argument rather than testing exact equality.
			return 0;
		}
    }

	internal class CheckPositionComparer : System.Collections.Generic.IComparer<SyneLin.ConcreteBuilder.Builder.CheckPosition> {
		public CheckPositionComparer() {
		}

		public int Compare(SyneLin.ConcreteBuilder.Builder.CheckPosition x, SyneLin.ConcreteBuilder.Builder.CheckPosition y) {
			// The first check on the InstanceHolder0982 values yields -1 and the second yields 1;
			// if neither holds, the positions sort as equal.
			if (SingletonHolder0711.Check(InstanceHolder0982.Get(Holder0872.Get(x)), InstanceHolder0982.Get(Holder0872.Get(y)), 0.0001))
				return -1;
			if (InstanceHolder0463.Check(InstanceHolder0982.Get(Holder0872.Get(x)), InstanceHolder0982.Get(Holder0872.Get(y)), 0.0001))
				return 1;
			return 0;
		}
	}
}
