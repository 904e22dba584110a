using CI.Geometry3D;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
	/// <summary>
	/// Forces acting on a bolt group in its plane.
	/// </summary>
	internal static class BoltsGroupForcesCalculator
	{
		/// <summary>
		/// Moment about the group's centre of shears acting at the given eccentricity (X horizontal,
		/// Y vertical): the in-plane component of eccentricity x force.
		/// </summary>
		internal static double CalculateMomentInPlane(double verticalShear, double horizontalShear, Vector3D eccentricity) =>
			eccentricity.DirectionX * verticalShear - eccentricity.DirectionY * horizontalShear;
	}
}
