namespace GALVENO.Services.Setup.Steel.BRA
{
	/// <summary>Steel setup to NBR 8800.</summary>
	public interface ISteelSetupBRA
	{
	}
}
