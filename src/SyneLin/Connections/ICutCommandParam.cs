/*
 * Cut parameters that use an explicit Plane3D instead of a cutting part, with the object cut,
 * offset, weld and extend flags, and orientation.
 */
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
	public interface ICutCommandParam
	{
		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		Plane3D CuttingPlane { get; }

		IConnectionPart Object { get; }

		double Offset { get; }

		bool IsWeld { get; }

		bool ExtendToPlane { get; }

		CutOrientation Orientation { get; }
	}
}
