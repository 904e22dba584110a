namespace GALVENO.Services.Setup.Steel.Canada
{
	/// <summary>Steel setup to CSA S16: the resistance factors.</summary>
	public interface ISteelSetupCanada
	{
		/// <summary>Resistance factor of fillet welds.</summary>
		double Weld_Fiw { get; }

		/// <summary>Resistance factor of members.</summary>
		double Structural_Fi { get; }
	}
}
