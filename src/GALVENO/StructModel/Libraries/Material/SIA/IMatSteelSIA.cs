using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Structural steel to SIA.
	/// </summary>
	public interface IMatSteelSIA : IMatSteel
	{
	}
}
