/*
 * Leaner plate cut data: both objects are general connection parts, with cut method, remaining
 * side, offset and a single weld.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
	public interface ICutPlateParam2
	{
		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		IConnectionPart ModifiedObject { get; }

		IConnectionPart CuttingObject { get; }

		CutMethod CutMethod { get; }

		PlateSideCode RemainingPart { get; }

		double Offset { get; }

		IWeldDataParam Weld { get; }
	}
}
