using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Prestressing steel to SIA.
	/// </summary>
	public interface IMatPrestressSteelSIA : IMatPrestressSteel
	{
		PrestressSteelTypeSIA Type { get; }

		SurfaceCharacteristicTypeSIA SurfaceCharacteristic { get; }

		RelaxationClassTypeSIA RelaxationClass { get; }

		ReinfDiagramType DiagramType { get; }
	}
}
