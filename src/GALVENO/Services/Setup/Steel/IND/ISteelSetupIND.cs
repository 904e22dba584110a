namespace GALVENO.Services.Setup.Steel.IND
{
	/// <summary>Steel setup to IS 800: the partial safety factors.</summary>
	public interface ISteelSetupIND
	{
		double Bolt_GammaMb { get; }

		double Bolt_GammaMf { get; }

		double GammaM0 { get; }
	}
}
