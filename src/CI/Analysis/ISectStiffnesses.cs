namespace CI.Analysis
{
	/// <summary>
	/// Stiffnesses of a cross-section: axial EAx, bending EIy, EIz and EDyz, shear GAy, GAz,
	/// torsion GIx, the eccentricities of the stiffness centre and the angle Alfa of the principal axes.
	/// </summary>
	public interface ISectStiffnesses
	{
		double Alfa { get; }

		double EAx { get; }

		double EccX { get; }

		double EccY { get; }

		double EccZ { get; }

		double EIy { get; }

		double EIz { get; }

		double EDyz { get; }

		double GAy { get; }

		double GAz { get; }

		double GIx { get; }
	}
}
