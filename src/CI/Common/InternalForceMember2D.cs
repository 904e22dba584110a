namespace CI.Common
{
	/// <summary>
	/// Internal forces of a 2D member (slab, wall) at one point; Qx and Qy are the shear forces.
	/// </summary>
	public class InternalForceMember2D
	{
		public double Qx { get; set; }

		public double Qy { get; set; }
	}
}
