/*
 * Read-only data for a connector grid: the operation header, main beam and connected plates,
 * anchoring, fastening, fastener type and block data. It also covers the anchor, main and beam
 * plates, three welds, a definition mode and a numeric coordinate system.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace SyneLin.Connections
{
	public interface IConnectorGridParam
	{
		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		IConnectedBeam MainConnectedBeam { get; }

		IEnumerable<IPlate> ConnectedPlates { get; }

		IAnchoring Anchoring { get; }

		IFastening Fastening { get; }

		Fastener FastenerType { get; }

		ItemType BlockType { get; }

		/// <summary>
		/// The existing block and the new block parameters are separate properties, and the
		/// interface allows both to hold values at once.
		/// </summary>
		IConcreteBlock ExistingBlock { get; }

		IConcreteBlockParam NewConcreteBlock { get; }

		IPlate AnchorBeamPlate { get; }

		PlateSideCode PlateSide { get; }

		IPlate AnchorPlate { get; }

		IPlate MainPlate { get; }

		IWeldDataParam FlangesWeld { get; }

		IWeldDataParam WebWeld { get; }

		IWeldDataParam ShearLugWeld { get; }

		DefinedBy DefinedBy { get; }

		IEnumerable<double> CoordSystem { get; }
	}
}
