/*
 * Read-only inputs for a timber connecting plate, in two regions. The general region covers tongue
 * and inserted plate types, inserted plate thickness and offsets, the connected member and what it
 * connects to, and the plate's size, position, angle, shape and weld. The connection region covers
 * tongue geometry, alignment and type, overlap, lid thickness, offsets and shape, the connection
 * type, several welds, anchoring, and fastening on the tongue plate and the inserted plate. It
 * repeats most fields of ITonguePlateParam by name without deriving from it, with renamed welds
 * and fastening split in two.
 */
namespace SyneLin.Connections
{
    using System.Collections.Generic;
    using SyneLin.Connections.Commands;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Data.PlateEditor;
    using SyneLin.Connections.Model;
    using SyneLin.OpenModel;

    public interface ITimberConnectingPlateParam
    {
        double Thickness { get; }

        string PlateMaterialName { get; }

        IList<PlateEditorData> ShapeData { get; }

        int OperationId { get; }

        bool Imported { get; }

        string Name { get; }

        bool IsActive { get; }

        #region General

        TimberTonguePlateType TimberTonguePlateType { get; }
        
        TimberInsertedPlateType TimberInsertedPlateType { get; }

        /// <summary>
        /// TimberConnectedToType and ConnectedTo are separate enums; their first four values match,
        /// and only the timber enum defines 4.
        /// </summary>
        TimberConnectedToType TimberConnectedToType { get;  }

        double InsertedPlateThickness { get; }

        double InsertedPlateBoltEndOffset { get; }

        double InsertedPlateSurfaceOffset { get; }

        IConnectedBeam ConnectedMember { get; }

        AddedMemberPartCode RemainingPart { get; }

        ConnectedToType ConnectedTo { get; }

        double PlateThickness { get; }

        string ConPltMaterialName { get; }

        IConnectionPart BottomObject { get; }

        IConnectionPart SideObject { get; }

        double PlateWidth { get; }

        double PlateHeight { get; }

        double PlatePositionX { get; }

        double PlateAngle { get; }

        PlateShapeCode PlateShapeCode { get; }

        double PlateShapeParam1 { get; }

        double PlateShapeParam2 { get; }

        IWeldDataParam NewGussetPlateWeld { get; }

        IConnectionPart ConnectedToPlate { get; }

        #endregion

        #region Connection

        double ConnectionXposition { get; }

        double ConnectionTongueLength { get; }

        double ConnectionTongueWidth { get; }

        double ConnectionTongueExcentricity { get; }

        PositionCode ConnectionAlignment { get; }

        TongueType ConnectionTongueType { get; }

        double ConnectionOverlap { get; }

        double ConnectionLidThickness { get; }

        /// <summary>
        /// The offsets come as a string, and this interface does not define its format.
        /// </summary>
        string ConnectionLidOffsets { get; }

        PlateShapeCode ConnectionLidShape { get; }

        ConnectionType ConnectionType { get; }

        IWeldDataParam Weld { get; }

        IWeldDataParam TonguePlateToLidWeld { get; }

        IWeldDataParam InsertedPlateToLidWeld { get; }

        IWeldDataParam LidWeld { get; }

        double InsideWeldLength { get; }

        IAnchoring Anchoring { get; }

        IFastening FasteningOnTonguePlate { get; }

        IFastening FasteningOnInsertedPlate { get; }

        #endregion
    }
}
