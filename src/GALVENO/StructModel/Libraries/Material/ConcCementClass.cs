namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Cement class to EN.
	/// </summary>
	public enum ConcCementClass
	{
		S,
		N,
		R,
	}
}
