/*
 * Read-only description of a solid or added member: cross-section type, insertion point, begin
 * eccentricity, length, rotations and mirroring. Its location is given relative to a joint,
 * member, plate or added member through the Loc properties, a plate edge index, X and Y positions,
 * pitch and rotation. Orientation comes through DefineBy, PlacementDefinition, and direction and
 * LCS Y/Z components that mirror ILcsMemberData, but are get-only and do not come from deriving
 * that interface.
 */
namespace SyneLin.Connections
{
    using System.Collections.Generic;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;
    using SyneLin.GeometricItems;

    public interface ISolidParam
    {
        string OriginalModelId { get; }

        string CrossSectionType { get; }

        double AngleAlpha { get; }

        double AngleBeta { get; }

        double InsertPtX { get; }

        double InsertPtY { get; }

        double InsertPtZ { get; }

        double EccentricityBeginX { get; }

        double EccentricityBeginY { get; }

        double EccentricityBeginZ { get; }

        double Length { get; }

        double RotationRx { get; }

        bool MirrorZ { get; }

        bool MirrorY { get; }

        MemberRelatedTo LocRelatedTo { get; }

        int AddedMemberPlateIndex { get; }
        
        double AddedMemberLen1 { get; }
        
        double AddedMemberLen2 { get; }
        
        IConnectedBeam LocMember { get; }
        
        IConnectionPart LocPlate { get; }

        ConnectionPartType LocType { get; }

        /// <summary>
        /// LocLocation is a flags PositionCode and can hold combined bits.
        /// </summary>
        PositionCode LocLocation { get; }

        int PlateEdgeInx { get; }

        double LocXposition { get; }

        double LocYposition { get; }

        double LocPitch { get; }

        double LocRotation { get; }
        
        AddedMemberType AddedMemberType { get; }

        IWeldDataParam Weld { get; }

        /// <summary>
        /// Qualified as GeometricItems.Region, the type from the SyneLin.GeometricItems namespace
        /// imported above.
        /// </summary>
        GeometricItems.Region CustomGeometry { get; }

        /// <summary>
        /// A plain sequence of doubles; this interface fixes neither its length nor its layout.
        /// </summary>
        IEnumerable<double> CoordSystem { get; }

        DefineBy DefineBy { get; }

        PlacementDefinitionType PlacementDefinition { get; }

        double DirVectX { get; }

        double DirVectY { get; }

        double DirVectZ { get; }

        double InsertPointOnRefLine { get; }

        double LCSYVectX { get; }

        double LCSYVectY { get; }

        double LCSYVectZ { get; }

        double LCSZVectX { get; }

        double LCSZVectY { get; }

        double LCSZVectZ { get; }

        int OperationId { get; }

        bool Imported { get; }

        string Name { get; }

        bool IsActive { get; }
    }
}
