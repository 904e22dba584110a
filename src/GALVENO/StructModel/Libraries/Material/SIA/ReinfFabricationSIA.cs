namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Fabrication of reinforcement to SIA.
	/// </summary>
	public enum ReinfFabricationSIA
	{
		HotRolled,
		ColdWorked,
	}
}
