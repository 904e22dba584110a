/*
 * Read-only parameters for creating a beam segment: the operation header, section name and
 * dimensions, material and source model id. Next comes the placement set that IBeamProperties
 * declares with setters, followed by force, alignment and rigid-support options. The interface
 * does not inherit IBeamProperties, so values must be copied across explicitly.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
	public interface ICreateSegmentParam
	{
		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		string CrossSectionType { get; }

		double CssWidth { get; }

		double CssHeight { get; }

		double FlangeThickness { get; }

		double WebThickness { get; }

		string MaterialName { get; }

		string OriginalModelId { get; }

		double InsertPointOnRefLine { get; }

		double RigidLinkX { get; }

		double RigidLinkY { get; }

		double RigidLinkZ { get; }

		PlacementDefinitionType PlacementDefinition { get; }

		double DirVectX { get; }

		double DirVectY { get; }

		double DirVectZ { get; }

		double LCSYVectX { get; }

		double LCSYVectY { get; }

		double LCSYVectZ { get; }

		double LCSZVectX { get; }

		double LCSZVectY { get; }

		double LCSZVectZ { get; }

		double AngleAlpha { get; }

		double AngleBeta { get; }

		double EccentricityBeginX { get; }

		double EccentricityBeginY { get; }

		double EccentricityBeginZ { get; }

		double EccentricityEndX { get; }

		double EccentricityEndY { get; }

		double EccentricityEndZ { get; }

		double Length { get; }

		double RotationRx { get; }

		int SupportCode { get; }

		BeamSegmentEndFlags SegmentEndBehavior { get; }

		double TheoreticalLengthY { get; }

		double TheoreticalLengthZ { get; }

		bool MirrorZ { get; }

		bool MirrorY { get; }

		/// <summary>
		/// ForceIn and ForceAbsPosition are separate values, and the position is a plain double
		/// with no range enforced here.
		/// </summary>
		ForcesIn ForceIn { get; }

		double ForceAbsPosition { get; }

		AlignmentType Alignment { get; }

		int AlignedPlateIndex { get; }

		PlateIndexOfMember AlignedToPlate { get; }

		PlateSideCode AlignedPlateSide { get; }

		PlateSideCode AlignedToPlateSide { get; }

		bool IsRigidSupportMember { get; }

		/// <summary>
		/// A plain int index whose valid range the type does not restrict.
		/// </summary>
		int ForcesInConnectedBeamIndex { get; }
	}
}
