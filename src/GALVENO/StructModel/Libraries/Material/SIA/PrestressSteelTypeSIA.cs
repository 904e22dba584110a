namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Kind of prestressing steel product to SIA.
	/// </summary>
	public enum PrestressSteelTypeSIA
	{
		Wire,
		Strand,
		Bar,
	}
}
