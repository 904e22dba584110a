using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Reinforcing steel to EN.
	/// </summary>
	public interface IMatReinforcementECEN : IMatReinforcement
	{
	}
}
