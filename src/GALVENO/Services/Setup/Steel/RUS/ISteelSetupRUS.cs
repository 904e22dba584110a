namespace GALVENO.Services.Setup.Steel.RUS
{
	/// <summary>Steel setup to SP 16 (SNiP).</summary>
	public interface ISteelSetupRUS
	{
		/// <summary>Factor of fillet welds.</summary>
		double Weld_Fiw { get; }

		/// <summary>Service condition factor.</summary>
		double GammaC { get; }
	}
}
