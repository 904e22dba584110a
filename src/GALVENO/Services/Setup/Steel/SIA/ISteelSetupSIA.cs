namespace GALVENO.Services.Setup.Steel.SIA
{
	/// <summary>Steel setup to SIA 263.</summary>
	public interface ISteelSetupSIA : ISteelSetup
	{
	}
}
