namespace GALVENO.StructModel.Libraries.Material.Canadian
{
	/// <summary>
	/// Concrete to the Canadian standards (CSA).
	/// </summary>
	public interface IMatConcreteCAN : IMatConcrete
	{
	}
}
