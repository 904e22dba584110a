using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Concrete to EN.
	/// </summary>
	public interface IMatConcreteECEN : IMatConcrete
	{
	}
}
