/*
 * Read-only parameters for a stub segment: the operation header, an explode-to-plates flag, plate
 * thickness, four side inclinations, profile data, eccentricities and a plate-to-plate joint.
 */
using SyneLin.Connections.Data;

namespace SyneLin.Connections
{
	public interface IBeamSegmentStubParam
	{
		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		bool ExplodeToPlates { get; }

		double StubPltThickness { get; }

		IPlate2PlateParam Plate2Plate { get; }

		double InclinationTop { get; }

		double InclinationBottom { get; }

		double InclinationLeft { get; }

		double InclinationRight { get; }

		StubProfileType ProfileType { get; }

		string CrossSectionType { get; }

		double EccentricityBeginY { get; }

		double EccentricityBeginZ { get; }

		/// <summary>
		/// Typed as the concrete FasteningData class rather than the IFastening interface that
		/// other parameter sets use.
		/// </summary>
		FasteningData Fastening { get; }
	}
}
