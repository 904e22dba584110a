using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.Material.GFRP
{
	/// <summary>
	/// GFRP reinforcement.
	/// </summary>
	public interface IMatReinforcementGFRP : IMatReinforcement
	{
		ReinfBarSurface BarSurface { get; }
	}
}
