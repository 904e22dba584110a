using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Reinforcing steel to SIA.
	/// </summary>
	public interface IMatReinforcementSIA : IMatReinforcement
	{
		ReinfTypeSIA Type { get; }

		ReinfBarSurface BarSurface { get; }

		ReinfClassSIA Class { get; }

		ReinfFabricationSIA Fabrication { get; }

		ReinfDiagramType DiagramType { get; }
	}
}
