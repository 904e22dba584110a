namespace GALVENO.Services.Setup.Steel.HKG
{
	/// <summary>Steel setup to the Hong Kong steel code: the partial factors.</summary>
	public interface ISteelSetupHKG
	{
		double GammaM1 { get; }

		double GammaM2 { get; }
	}
}
