using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Prestressing steel to EN.
	/// </summary>
	public interface IMatPrestressSteelECEN : IMatPrestressSteel
	{
		PrestressSteelType Type { get; }

		SurfaceCharacteristicType SurfaceCharacteristic { get; }

		RelaxationClassType RelaxationClass { get; }

		ProductionType Production { get; }

		ReinfDiagramType DiagramType { get; }
	}
}
