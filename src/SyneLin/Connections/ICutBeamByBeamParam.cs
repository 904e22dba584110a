/*
 * Read-only parameters for cutting a connected beam by another connection part: the cutting object
 * and plane choice, modified beam, offset, weld flags, extension, kept part code, orientation and
 * method.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
	public partial interface ICutBeamByBeamParam
	{
		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		IConnectionPart CuttingObject { get; }

		DistanceComparison PlaneOnCuttingObject { get; }

		IConnectedBeam ModifiedObject { get; }

		double Offset { get; }

		bool IsWeld { get; }

		bool ExtendToPlane { get; }

		/// <summary>
		/// An int code rather than an enum, so its accepted values are not bounded by the type.
		/// </summary>
		int KeptPartCode { get; }

		CutOrientation Orientation { get; }

		IWeldDataParam Weld { get; }

		IWeldDataParam FlangesWeld { get; }

		CutMethod Method { get; }
	}
}
