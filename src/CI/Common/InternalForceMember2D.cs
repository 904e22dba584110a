namespace CI.Common
{
	/// <summary>
	/// Internal forces of a 2D member (slab, wall) at one point; Qx and Qy are the shear forces.
	/// </summary>
	public class InternalForceMember2D
	{
		public double Qx { get; set; }

		public double Qy { get; set; }

		/// <summary>Equal when both shear forces are equal (the check-combination comparer merges by this).</summary>
		public override bool Equals(object obj) => obj is InternalForceMember2D f && Qx == f.Qx && Qy == f.Qy;

		public override int GetHashCode() => (Qx, Qy).GetHashCode();
	}
}
