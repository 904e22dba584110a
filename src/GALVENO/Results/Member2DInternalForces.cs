namespace GALVENO.Results
{
	/// <summary>
	/// Internal forces of a 2D member at one place: moments, normal and shear forces.
	/// </summary>
	public class Member2DInternalForces
	{
		public float M1;
		public float M2;
		public float N1;
		public float N2;
		public float V1;
		public float V2;
		public float M;
		public float V;
	}
}
