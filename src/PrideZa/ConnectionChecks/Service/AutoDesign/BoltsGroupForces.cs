/*
 * Holds the vertical shear, horizontal shear and in-plane moment acting on a bolt group. The
 * values are set once in the constructor and are read-only.
 */
namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
	internal class BoltsGroupForces : IBoltsGroupForces
	{
		public BoltsGroupForces(double verticalShear, double horizontalShear, double momentInPlane)
		{
			VerticalShear = verticalShear;
			HorizontalShear = horizontalShear;
			MomentInPlane = momentInPlane;
		}

		public double VerticalShear { get; }
		public double HorizontalShear { get; }
		public double MomentInPlane { get; }
	}
}
