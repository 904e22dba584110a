namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Stress-strain diagram of concrete in fire.
	/// </summary>
	public enum ConcFireDiagramType
	{
		ByCodeWithAutomaticTemperature,
		ByCodeWithFixedTemperature,
	}
}
