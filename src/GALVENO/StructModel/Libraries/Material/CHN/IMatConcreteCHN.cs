namespace GALVENO.StructModel.Libraries.Material.CHN
{
	/// <summary>
	/// Concrete to the Chinese standards (GB).
	/// </summary>
	public interface IMatConcreteCHN : IMatConcrete
	{
	}
}
