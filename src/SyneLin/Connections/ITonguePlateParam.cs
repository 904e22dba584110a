/*
 * Read-only inputs for a tongue plate connection, in two regions. The general fields cover the
 * connected member, remaining part, connection target, plate thickness and material, bottom and
 * side objects, size, X position, angle, shape code with two parameters, weld and connected plate.
 * The connection fields cover tongue position, length, width, eccentricity, alignment and type,
 * overlap, lid thickness, offsets and shape, connection type, three welds, inside weld length,
 * anchoring and fastening.
 */
namespace SyneLin.Connections
{
    using System.Collections.Generic;
    using SyneLin.Connections.Commands;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Data.PlateEditor;
    using SyneLin.Connections.Model;

    public interface ITonguePlateParam
    {
        double Thickness { get; }

        string PlateMaterialName { get; }

        IList<PlateEditorData> ShapeData { get; }

        int OperationId { get; }

        bool Imported { get; }

        string Name { get; }

        bool IsActive { get; }
        
        #region General

        IConnectedBeam ConnectedMember { get; }

        AddedMemberPartCode RemainingPart { get; }

        ConnectedToType ConnectedTo { get; }

        /// <summary>
        /// PlateThickness and ConPltMaterialName sit beside the shared Thickness and
        /// PlateMaterialName, and the interface does not relate the two pairs.
        /// </summary>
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

        IWeldDataParam PlateWeld { get; }

        IConnectionPart ConnectedToPlate { get; }

        #endregion

        #region Connection

        double ConnectionXposition { get; }

        double ConnectionTongueLength { get; }

        double ConnectionTongueWidth { get; }

        double ConnectionTongueExcentricity { get; }

        /// <summary>
        /// ConnectionAlignment is a flags PositionCode and may combine bits.
        /// </summary>
        PositionCode ConnectionAlignment { get; }

        TongueType ConnectionTongueType { get; }

        double ConnectionOverlap { get; }

        double ConnectionLidThickness { get; }

        /// <summary>
        /// The lid offsets come as a string whose format is not defined here.
        /// </summary>
        string ConnectionLidOffsets { get; }

        PlateShapeCode ConnectionLidShape { get; }

        ConnectionType ConnectionType { get; }

        IWeldDataParam Weld { get; }

        IWeldDataParam TonguePlateWeld { get; }

        IWeldDataParam LidWeld { get; }

        double InsideWeldLength { get; }

        IAnchoring Anchoring { get; }

        IFastening Fastening { get; }

        #endregion
    }
}
