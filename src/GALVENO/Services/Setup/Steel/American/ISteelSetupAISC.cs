namespace GALVENO.Services.Setup.Steel.American
{
	/// <summary>Steel setup to AISC 360: resistance factors (LRFD) and safety factors (ASD).</summary>
	public interface ISteelSetupAISC
	{
		double ReductionFactorTension { get; }

		double ReductionFactorShear { get; }

		double FilletWelds_Phi { get; }

		double BoltSlipRes_Phi { get; }

		double BoltTensileShear_Phi { get; }

		double BoltBearing_Phi { get; }

		double FilletWelds_Omega { get; }

		double BoltSlipRes_Omega { get; }

		double BoltTensileShear_Omega { get; }

		double BoltBearing_Omega { get; }

		double MaterialFy_Phi { get; }

		double MaterialFy_Omega { get; }
	}
}
