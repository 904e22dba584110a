/*
 * Read-only inputs for ribs: the shared plate fields, width, height and a PlateShapeCode with two
 * shape parameters, the side member, side plate and bottom part they relate to, and an offset.
 * Repetition is described by NumberOfRibs with Delta, and by FirstRibAzimuth, RibAngle and
 * RadialRibCount. The weld comes in through IWeldDataParam.
 */
namespace SyneLin.Connections
{
    using System.Collections.Generic;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Data.PlateEditor;
    using SyneLin.Connections.Model;

    /// <summary>
    /// The plate shape parameters
    /// </summary>
    public interface IRibParam
    {
        double Thickness { get; }

        string PlateMaterialName { get; }

        IList<PlateEditorData> ShapeData { get; }

        int OperationId { get; }

        bool Imported { get; }

        string Name { get; }

        bool IsActive { get; }

        double Width { get; }

        double Height { get; }

        PlateShapeCode ShapeCode { get; }

        double ShapeParam1 { get; }

        double ShapeParam2 { get; }

        IConnectedBeam SideMember { get; }

        IPlate SidePlate { get; }

        IConnectionPart BottomPlate { get; }

        double Offset { get; }

        int NumberOfRibs { get; }

        double Delta { get; }

        PlateSideCode SideCode { get; }

        /// <summary>
        /// PositionCode is a flags enum, so Placement can hold a combination such as BothSides (3).
        /// </summary>
        PositionCode Placement { get; }

        int IncludeFirstCode { get; }

        double FirstRibAzimuth { get; }

        double RibAngle { get; }

        int RadialRibCount { get; }

        IWeldDataParam Weld { get; }

        bool IsLastRib { get; }
    }
}
