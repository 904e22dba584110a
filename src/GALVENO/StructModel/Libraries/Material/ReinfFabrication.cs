namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Fabrication of reinforcement.
	/// </summary>
	public enum ReinfFabrication
	{
		HotRolled,
		ColdWorked,
	}
}
