namespace GALVENO.Services.Setup.Steel.CHN
{
	/// <summary>Steel setup to GB 50017.</summary>
	public interface ISteelSetupCHN
	{
	}
}
