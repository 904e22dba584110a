namespace AnalysisModel
{
	/// <summary>The property of a bond-slip bush between a bar and the concrete: stiffness, slip limits and forces.</summary>
	public interface IPBush20 : IPBush
	{
		double Eccentricity { get; set; }

		double HardeningStiffness { get; set; }

		double InitialForce { get; set; }

		double InitialSlip { get; set; }

		double MaxSlip { get; set; }

		double Prestrain { get; set; }

		double SlipLimit { get; set; }

		double Stiffness { get; set; }

		double UltimateForce { get; set; }

		double UltimateLimit { get; set; }

		double YieldForce { get; set; }

		bool IsRigid { get; set; }

		bool TensionStiffening { get; set; }
	}
}
