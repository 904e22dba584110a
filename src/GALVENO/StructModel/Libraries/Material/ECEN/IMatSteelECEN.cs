using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Structural steel to EN.
	/// </summary>
	public interface IMatSteelECEN : IMatSteel
	{
	}
}
