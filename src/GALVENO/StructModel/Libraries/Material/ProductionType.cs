namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Production of prestressing steel.
	/// </summary>
	public enum ProductionType
	{
		HotRolledAndProcessed,
		Patented,
		ColdDrawn,
		StressRelieved,
		LowRelaxation,
	}
}
