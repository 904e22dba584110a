namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Cement class to SIA.
	/// </summary>
	public enum ConcCementClassSIA
	{
		ClassS,
		ClassN,
		ClassR,
	}
}
