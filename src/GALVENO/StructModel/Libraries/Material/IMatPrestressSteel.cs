namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Prestressing steel.
	/// </summary>
	public interface IMatPrestressSteel : IMaterial
	{
	}
}
