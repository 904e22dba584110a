/*
 * Read-only parameters for cutting a member or plate by a member or plate. The cutting and
 * modified sides each offer a beam and a plate property, with side codes, offset, welds, plate
 * adjustment and method.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
	public interface ICutPlateParam
	{
		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		IConnectedBeam CuttingMember { get; }

		IPlate CuttingPlate { get; }

		PlateSideCode CuttingSurface { get; }

		IConnectedBeam ModifiedMember { get; }

		IPlate ModifiedPlate { get; }

		PlateSideCode RemainingPart { get; }

		double Offset { get; }

		bool IsWeld { get; }

		IWeldDataParam Weld { get; }

		IWeldDataParam FlangesWeld { get; }

		PlateAdjustmentType PlateAdjustment { get; }

		CutMethod Method { get; }
	}
}
