namespace GALVENO.Services.Setup.Steel.ECEN
{
	/// <summary>Steel setup to EN 1993: the partial factors.</summary>
	public interface ISteelSetupECEN : ISteelSetup
	{
		/// <summary>Partial factor for resistance of cross-sections.</summary>
		double GammaM0 { get; }

		/// <summary>Partial factor for resistance of cross-sections in tension to fracture, bolts and welds.</summary>
		double GammaM2 { get; }

		/// <summary>Partial factor in fire.</summary>
		double GammaMfi { get; }

		/// <summary>Partial factor for the ultimate strength.</summary>
		double GammaMu { get; }
	}
}
