namespace GALVENO.StructModel.Libraries.Material.GFRP
{
	/// <summary>
	/// Cement class for GFRP reinforced members.
	/// </summary>
	public enum ConcCementClassGFRP
	{
		S,
		N,
		R,
	}
}
