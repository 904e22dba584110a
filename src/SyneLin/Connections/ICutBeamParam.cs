/*
 * Declares the cut members also found on ICutBeamByBeamParam, plus a cut part for each of two
 * members. The two interfaces are unrelated types, so values must be mapped between them.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
	public interface ICutBeamParam
	{
		IConnectionPart CuttingObject { get; }

		DistanceComparison PlaneOnCuttingObject { get; }

		IConnectedBeam ModifiedObject { get; }

		double Offset { get; }

		bool IsWeld { get; }

		bool ExtendToPlane { get; }

		int KeptPartCode { get; }

		CutOrientation Orientation { get; }

		IWeldDataParam Weld { get; }

		IWeldDataParam FlangesWeld { get; }

		CutMethod Method { get; }

		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		CutPart CutPartOnMem1 { get; }

		CutPart CutPartOnMem2 { get; }
	}
}
