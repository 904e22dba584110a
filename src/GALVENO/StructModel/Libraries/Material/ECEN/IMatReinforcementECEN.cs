using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Reinforcing steel to EN.
	/// </summary>
	public interface IMatReinforcementECEN : IMatReinforcement
	{
		ReinfType Type { get; }

		ReinfBarSurface BarSurface { get; }

		ReinfClass Class { get; }

		ReinfFabrication Fabrication { get; }

		ReinfDiagramType DiagramType { get; }

		ReinfFireDiagramType FireDiagramType { get; }
	}
}
