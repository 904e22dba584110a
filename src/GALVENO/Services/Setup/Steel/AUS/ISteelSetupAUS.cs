namespace GALVENO.Services.Setup.Steel.AUS
{
	/// <summary>Steel setup to AS 4100: the capacity factors.</summary>
	public interface ISteelSetupAUS
	{
		/// <summary>Capacity factor of fillet welds.</summary>
		double Weld_Fiw { get; }

		/// <summary>Capacity factor of members.</summary>
		double Structural_Fi { get; }
	}
}
