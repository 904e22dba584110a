namespace CI.Common
{
	/// <summary>
	/// A plane of deformation of a cross-section: the axial strain EpsX at the reference point and the
	/// curvatures EpsY, EpsZ about the Y and Z axes.
	/// </summary>
	public class PlaneDeformation
	{
		public double EpsX { get; set; }

		public double EpsY { get; set; }

		public double EpsZ { get; set; }
	}
}
