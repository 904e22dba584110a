using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using CI.Common;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.GeometricItems;
using SyneLin.OpenModel;
using Geom = CI.Geometry3D;
using SyneLin.OpenModel.Material;
using Dm = CI.CrossSection;
using CI.VelsadexAdapter;
using CI.GraphicModel;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using Newtonsoft.Json.Linq;
using SyneLin.OpenModel.Parameters;
using AnchorType = SyneLin.Connections.Data.AnchorType;
using Parameters = SyneLin.OpenModel.Parameters;
using CI.StructElements;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace SyneLin.Connections
{
    /// <summary>
    /// Parameters of an end plate.
    /// </summary>
    public interface IEndPlateParam
    {
        /// <summary>
        /// The geometry fields up to WidthOfWeldedEp are the same, in the same order and with the
        /// same types, as those on IPlate2PlateParam. Keep the two lists in step when one changes,
        /// or code that handles both plate kinds alike will diverge.
        /// </summary>
        ConnectionType ConnectionType { get; }
        PlateSizeMethodTypes PlateSizeMethod { get; }
        double OffsetTop { get; }
        double OffsetBottom { get; }
        double OffsetLeft { get; }
        double OffsetRight { get; }
        double OuterRadius { get; }
        double InnerRadius { get; }
        double HorizontalShift { get; }
        double HeightOfWeldedEp { get; }
        double WidthOfWeldedEp { get; }

        /// <summary>
        /// Thickness of end plate.
        /// </summary>
        double Thickness { get; }

        /// <summary>
        /// Material name of the plate.
        /// </summary>
        string PlateMaterialName { get; }

        /// <summary>
        /// Die plate parameters.
        /// </summary>
        IList<PlateEditorData> ShapeData { get; }

        /// <summary>
        /// Every operation contract exposes OperationId, Imported, Name and IsActive with the same
        /// types. This shared header is how the engine can treat operations alike, so keep it
        /// identical on any new contract.
        /// </summary>
        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }

        /// <summary>
        /// RelatedMember, RelatedPlate, Member1 and Member2 are reference types and may be unset
        /// for a given connection type. The interface makes no promise that all of them are
        /// present.
        /// </summary>
        IConnectedBeam RelatedMember { get; }
        IPlate RelatedPlate { get; }
        IConnectedBeam Member1 { get; }
        IConnectedBeam Member2 { get; }

        /// <summary>
        /// IWeldable implementation
        /// </summary>
        bool IsWeld { get; }

        /// <summary>
        /// There are three separate weld descriptions: to a member, to a member's flanges, and to a
        /// plate. A plate is usually welded to only one target, so consumers should expect some of
        /// them to be empty.
        /// </summary>
        IWeldDataParam MemberWeld { get; }
        IWeldDataParam MemberFlangesWeld { get; }
        IWeldDataParam PlateWeld { get; }

        /// <summary>
        /// Anchor properties for end plate
        /// </summary>
        IAnchoring Anchoring { get; }

        /// <summary>
        /// Connector properties for end plate
        /// </summary>
        IFastening Fastening { get; }

        bool CreateNotch { get; }
        double NotchOffset { get; }
        /// <summary>
        /// Unlike IFinPlateParam.RemainingPart, this one carries a "1" suffix. Code shared between
        /// the two contracts has to map the names by hand.
        /// </summary>
        AddedMemberPartCode RemainingPart1 { get; }
        /// <summary>
        /// The four BackingPlate values only describe geometry when IsBackingPlate is true. The
        /// contract does not force them to zero otherwise.
        /// </summary>
        bool IsBackingPlate { get; }
        double BackingPlateThickness { get; }
        double BackingPlateOffset { get; }
        double BackingPlateOffsetTop { get; }
        double BackingPlateOffsetBottom { get; }
    }

    /// <summary>
    /// Parameters of a fin plate.
    /// </summary>
    public interface IFinPlateParam
    {
        /// <summary>
        /// Thickness of fin plate.
        /// </summary>
        double Thickness { get; }

        /// <summary>
        /// Material name of the plate.
        /// </summary>
        string PlateMaterialName { get; }

        /// <summary>
        /// Die plate parameters.
        /// </summary>
        IList<PlateEditorData> ShapeData { get; }

        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }

        /// <summary>
        /// Get connection type (enumeration name)
        /// </summary>
        /// <example>
        /// ConnectionType.ShearTests
        /// ConnectionType.BracingConnection
        /// </example>
        ConnectionType ConnectionType { get; }

        /// <summary>
        /// Offset from the top flange of the main column. If the plate is cutted a middle of a beam - than offset from a middle of the beam.
        /// Offset value is from 0 to beam height/2.
        /// </summary>
        double OffsetTop { get; }

        /// <summary>
        /// Offset from the lowest flange of the main column. If the plate is cutted a middle of a beam - than offset from a middle of the beam.
        /// Offset value is from 0 to beam height/2.
        /// </summary>
        double OffsetBottom { get; }

        /// <summary>
        /// Gap between the beam & the finplate. Used only for the single shear connection.
        /// The maximum value is a half of the secondary beam thickness.
        /// If creating cuts the plate is using "Height" as a plate height. Otherwise connector size is used.
        /// </summary>
        double Gap { get; }

        /// <summary>
        /// Overlap is the recall of the plate from end of the cutted secondary beam.
        /// </summary>
        double Overlap { get; }

        /// <summary>
        /// Secondary Beam where connection should be created.
        /// </summary>
        IConnectedBeam RelatedMember { get; }

        /// <summary>
        /// Primary Beam where connection should be created.
        /// </summary>
        IConnectedBeam Member1 { get; }

        /// <summary>
        /// Remaining part of member cut operation.
        /// </summary>
        AddedMemberPartCode RemainingPart { get; }

        /// <summary>
        /// Part of the primary beam that is kept. Will be used for contact stress check.
        /// In case of half depth cut it affects weak and strong axis moment transfer to the main column.
        /// </summary>
        IConnectionPart Member1Part { get; }

        /// <summary>
        /// Describes how is secondary beam connected to main beam (beam-to-beam connections) 
        /// </summary>
        PositionCode PositionCode { get; }

        /// <summary>
        ///  Weld characteristic if the finplate is welded to a plate
        /// </summary>
        IWeldDataParam PlateWeld { get; }

        /// <summary>
        ///  Weld characteristic if the finplate is welded to a member.
        /// </summary>
        IWeldDataParam MemberWeld { get; }

        /// <summary>
        ///  Weld characteristic if the finplate is welded to a member flanges.
        /// </summary>
        IWeldDataParam MemberFlangesWeld { get; }

        /// <summary>
        /// IWeldable implementation
        /// </summary>
        bool IsWeld { get; }

        /// <summary>
        /// Connector properties for finplate
        /// </summary>
        IFastening Fastening { get; }

        /// <summary>
        /// Anchor properties for finplate
        /// </summary>
        IAnchoring Anchoring { get; }

        /// <summary>
        /// Create notch in the secondary member web at bottom flange.
        /// </summary>
        bool CreateNotch { get; }

        /// <summary>
        /// Distance from weld to fin plate cut, typically equal to the root radius of the connected section 
        /// </summary>
        double NotchOffset { get; }

        /// <summary>
        /// Height of the plate
        /// </summary>
        double Height { get; }

        /// <summary>
        /// Indicates if the plate has end or offset
        /// </summary>
        Parameters.PositionRelatedTo PositionRelatedTo { get; }
    }

    /// <summary>
    /// Describes a bolt or anchor layout in several forms side by side: an explicit Positions list,
    /// a rectangular grid (Rows, Cols and their negative-direction twins), a polar set (PolarInput,
    /// Radii, Angles) and EditorData. The interface does not say which form wins when several are
    /// filled, so a reader has to pick one from the grid and position settings rather than merge
    /// them.
    /// </summary>
    public partial interface IFastening
    {
        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }

        /// <summary>
        /// Connector coordinate system (internal or external with rotation)
        /// </summary>
        CoordinateSystemMethod CoordinateSystem { get; }

        /// <summary>
        /// Name of the fastener instance in the database
        /// </summary>
        string FastenerName { get; }

        /// <summary>
        /// Bolt shear definition
        /// </summary>
        bool ShearPlaneThread { get; }

        /// <summary>
        /// New connector definition
        /// </summary>
        AnchoringEditorData2 EditorData { get; }

        /// <summary>
        /// Flag of custom LCS
        /// </summary>
        bool IsCustomLcs { get; }

        /// <summary>
        /// Point of custom LCS
        /// </summary>
        Point CustomLcsPoint { get; }

        /// <summary>
        /// Angle of rotation of custom LCS
        /// </summary>
        double CustomLcsAngle { get; }

        /// <summary>
        /// Positions of bolts
        /// </summary>
        List<Point> Positions { get; }

        /// <summary>
        /// Number of rows and distances between them: groups of information - number of groups, distance between the groups, distance between bolts in a group (positive direction)
        /// </summary>
        Parameters.NumberGroups Rows { get; }

        /// <summary>
        /// Number of rows and distances between them: groups of information - number of groups, distance between the groups, distance between bolts in a group (negative direction)
        /// </summary>
        Parameters.NumberGroups RowsNegative { get; }

        /// <summary>
        /// Number of columns and distances between them: groups of information - number of groups, distance between the groups, distance between bolts in a group (positive direction)
        /// </summary>
        Parameters.NumberGroups Cols { get; }

        /// <summary>
        /// Number of columns and distances between them: groups of information - number of groups, distance between the groups, distance between bolts in a group (negative direction)
        /// </summary>
        Parameters.NumberGroups ColsNegative { get; }

        /// <summary>
        /// Symmetry of rows
        /// </summary>
        Symmetry RowsSymmetry { get; }

        /// <summary>
        /// Symmetry of columns
        /// </summary>
        Symmetry ColsSymmetry { get; }

        /// <summary>
        /// Setting rows position related to reference - edge, flange, middle
        /// </summary>
        Parameters.PositionRelatedTo RowsPosition { get; }

        /// <summary>
        /// Setting columns position related to reference - edge, flange, middle
        /// </summary>
        Parameters.PositionRelatedTo ColsPosition { get; }

        /// <summary>
        /// Grid type of rows
        /// </summary>
        Parameters.ConnectorGridType RowsGridType { get; }

        /// <summary>
        /// Grid type of columns
        /// </summary>
        Parameters.ConnectorGridType ColsGridType { get; }

        /// <summary>
        /// Parameters to polar input - angles, radii, number of bolts
        /// </summary>
        Parameters.PolarInputType PolarInput { get; }

        /// <summary>
        /// Count of connectors
        /// </summary>
        Integers Counts { get; }

        /// <summary>
        /// Angle - base reference of a hole pattern
        /// </summary>
        double Angle { get; }

        /// <summary>
        /// Radii of bolts
        /// </summary>
        Parameters.NumberGroups Radii { get; }

        /// <summary>
        /// Angles of bolts
        /// </summary>
        Parameters.NumberGroups Angles { get; }

        /// <summary>
        /// Setting angles position related to reference - edge, flange, middle
        /// </summary>
        Parameters.PositionRelatedTo PolarPosition { get; }

        /// <summary>
        /// Check bolt shear with consideration of the thread in the shear plane. Normally, if the thread is not in the shear plane, you can use the value of the gross area of the bolt.
        /// But if the thread is in the shear plane, the check should be made with the reduced net area of the bolt (threaded tensile stress area).
        /// </summary>
        BoltShearType BoltInteraction { get; }

        /// <summary>
        /// Visible length of the anchor in members.
        /// </summary>
        double AnchorLength { get; }

        /// <summary>
        /// Type of anchor depends on the anchors type.
        /// </summary>
        AnchorType AnchorTypeData { get; }

        /// <summary>
        /// Size of the anchor in mm.
        /// </summary>
        double AnchorTypeDataSize { get; }

        /// <summary>
        /// Offset from plate beginning.
        /// </summary>
        double BoltStartOffest { get; }

        /// <summary>
        /// Offset from plate end.
        /// </summary>
        double BoltEndOffset { get; }

        /// <summary>
        /// Edge distance in transverse direction (together with Rows)).
        /// </summary>
        IList<double> TransverseEdgeDistance { get; }

        /// <summary>
        /// Edge distance in longitudinal direction (together with Cols or polar cordinate). For N row must be N+1 values.
        /// </summary>
        IList<double> LongitudinalEdgeDistance { get; }

        /// <summary>
        /// Enum determines if the bolt type is bolt or ISO data.
        /// </summary>
        UniqueType UniqueType { get; }
        /// <summary>
        /// The only member of these contracts that is a method rather than a get-only property.
        /// Every implementer must build the connector properties on request, so callers should not
        /// assume two calls return the same instance.
        /// </summary>
        IConnectorProperties GetConnectorProperties();
    }

    /// <summary>
    /// This has the same opening members as IMemberOpeningParam but without DesignMemberId. A
    /// change to one opening contract normally needs the same change in the other.
    /// </summary>
    public interface IPlateOpeningParam
    {
        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }

        /// <summary>
        /// Member on wchich the opening is being made.
        /// </summary>
        IConnectedBeam Member { get; }

        /// <summary>
        /// Plate on which the opening is being made.
        /// </summary>
        IPlate Plate { get; }

        /// <summary>
        /// Relative point of opening
        /// </summary>
        int RelativePointCode { get; }

        /// <summary>
        /// Horizontal position of an opening.
        /// </summary>
        double OffsetX { get; }

        /// <summary>
        /// Horizontal distance of an opening.
        /// </summary>
        double DeltaX { get; }

        /// <summary>
        /// Horizontal count of an opening.
        /// </summary>
        int CountX { get; }

        /// <summary>
        /// Vertical position of an opening
        /// </summary>
        double OffsetY { get; }

        /// <summary>
        /// Type of an opening. Value is above OperationCode. 
        /// </summary>
        int ShapeCode { get; }

        /// <summary>
        /// Parametr asigned to a ShapeCode. Specific value is given based on the OperationCode Table.
        /// </summary>
        double Param1 { get; }

        /// <summary>
        /// Parametr asigned to a ShapeCode. Specific value is given based on the OperationCode Table.
        /// </summary>
        double Param2 { get; }

        /// <summary>
        /// Parametr asigned to a ShapeCode. Specific value is given based on the OperationCode Table.
        /// </summary>
        double Param3 { get; }

        /// <summary>
        /// Parametr asigned to a ShapeCode. Specific value is given based on the OperationCode Table.
        /// </summary>
        string Param11 { get; }

        /// <summary>
        /// Parametr asigned to a ShapeCode. Specific value is given based on the OperationCode Table.
        /// </summary>
        string Param12 { get; }

        /// <summary>
        /// Parametr asigned to a ShapeCode. Specific value is given based on the OperationCode Table.
        /// </summary>
        int Param21 { get; }

        /// <summary>
        /// Create plate for stiffener?
        /// </summary>
        bool OpeningStiffener { get; }

        /// <summary>
        /// Stiffener fireld. Width of plate.
        /// </summary>
        double OpeningStiffenerWidth { get; }

        /// <summary>
        /// Width of plate.
        /// </summary>
        double OpeningStiffenerThickness { get; }

        /// <summary>
        /// Stiffener fireld. Material name of plate.
        /// </summary>
        string OpeningStiffenerMaterialName { get; }

        /// <summary>
        /// Edge indexes.
        /// </summary>
        string OpeningStiffenerEdgeIndexes { get; }

        /// <summary>
        /// Weld parameters.
        /// </summary>
        IWeldDataParam OpeningStiffenerWeld { get; }
        /// <summary>
        /// Rotation has no documented unit or reference direction on either opening contract. Both
        /// must be interpreted the same way by their implementers.
        /// </summary>
        double Rotation { get; }

        /// <summary>
        /// Set the point for which the offset should be measured.
        /// </summary>
        PositionCode PositionCode { get; }
    }

    /// <summary>
    /// This is the member-bound counterpart of IPlateOpeningParam. It carries both Member and
    /// Plate, so either target may be the one in use.
    /// </summary>
    public interface IMemberOpeningParam
    {
        /// <summary>
        /// Member on which the opening is being made.
        /// </summary>
        IConnectedBeam Member { get; }

        /// <summary>
        /// Plate on which the opening is being made.
        /// </summary>
        IPlate Plate { get; }

        /// <summary>
        /// Relative point of opening.
        /// </summary>
        int RelativePointCode { get; }

        /// <summary>
        /// Horizontal position of an opening.
        /// </summary>
        double OffsetX { get; }

        /// <summary>
        /// Horizontal distance of an opening.
        /// </summary>
        double DeltaX { get; }

        /// <summary>
        /// Horizontal count of an opening.
        /// </summary>
        int CountX { get; }

        /// <summary>
        /// Vertical position of an opening.
        /// </summary>
        double OffsetY { get; }

        /// <summary>
        /// Type of an opening. Value is above OperationCode. 
        /// </summary>
        int ShapeCode { get; }

        /// <summary>
        /// Parametr asigned to a ShapeCode. Specific value is given based on the OperationCode Table.
        /// </summary>
        double Param1 { get; }

        /// <summary>
        /// Parametr assigned to a ShapeCode. Specific value is given based on the OperationCode Table.
        /// </summary>
        double Param2 { get; }

        /// <summary>
        /// Parametr assigned to a ShapeCode. Specific value is given based on the OperationCode Table.
        /// </summary>
        double Param3 { get; }

        /// <summary>
        /// Parametr asigned to a ShapeCode. Specific value is given based on the OperationCode Table.
        /// </summary>
        string Param11 { get; }

        /// <summary>
        /// Parametr asigned to a ShapeCode. Specific value is given based on the OperationCode Table.
        /// </summary>
        string Param12 { get; }

        /// <summary>
        /// Parametr asigned to a ShapeCode. Specific value is given based on the OperationCode Table.
        /// </summary>
        int Param21 { get; }

        /// <summary>
        /// Create plate for stiffener?
        /// </summary>
        bool OpeningStiffener { get; }

        /// <summary>
        /// Stiffener fireld. Width of plate.
        /// </summary>
        double OpeningStiffenerWidth { get; }

        /// <summary>
        /// Width of plate.
        /// </summary>
        double OpeningStiffenerThickness { get; }

        /// <summary>
        /// Stiffener fireld. Material name of plate.
        /// </summary>
        string OpeningStiffenerMaterialName { get; }

        /// <summary>
        /// Edge indexes.
        /// </summary>
        string OpeningStiffenerEdgeIndexes { get; }

        /// <summary>
        /// Weld parameters.
        /// </summary>
        IWeldDataParam OpeningStiffenerWeld { get; }
        double Rotation { get; }
        
        /// <summary>
        /// Set the point for which the offset should be measured.
        /// </summary>
        PositionCode PositionCode { get; }

        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }

        /// <summary>
        /// DesignMemberId appears only on the member-scoped contracts (the Member* interfaces and
        /// IMemberCutBeamParam). The plain joint operations have no such id.
        /// </summary>
        int DesignMemberId { get; }
    }

    /// <summary>
    /// This shares all of its placement fields (the Loc* group, Shape, CustomGeometry, CoordSystem,
    /// Weld) with IMemberLongitudinalStiffenerParam. Keep the two lists aligned.
    /// </summary>
    public interface IGeneralPlateParam
    {
        double Thickness { get; }

        string PlateMaterialName { get; }

        IList<PlateEditorData> ShapeData { get; }

        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }

        PlateShapeCode Shape { get; }
        double ShapeParam1 { get; }
        double ShapeParam2 { get; }
        double ShapeParam3 { get; }
        double ShapeParam4 { get; }
        /// <summary>
        /// CustomGeometry is only meaningful for a custom Shape. The four ShapeParam values serve
        /// the parametric shapes.
        /// </summary>
        GeometricItems.Region CustomGeometry { get; }
        /// <summary>
        /// CoordSystem is a flat sequence of numbers with no fixed length in the type. Its layout
        /// is agreed only between the producer and the consumer, and an empty sequence is not
        /// excluded.
        /// </summary>
        IEnumerable<double> CoordSystem { get; }
        PlateRelatedTo LocRelatedTo { get; }
        /// <summary>
        /// LocJointRotation is typed as a point, but it holds three rotation components rather than
        /// a location.
        /// </summary>
        Point3D LocJointPoint { get; }
        Point3D LocJointRotation { get; }
        IConnectedBeam LocMember { get; }
        IConnectionPart LocPlate { get; }
        ConnectionPartType LocType { get; }
        PositionCode LocLocation { get; }
        double LocXposition { get; }
        double LocYposition { get; }
        double LocPitch { get; }
        double LocRotation { get; }
        bool LocIsWelded { get; }
        int PlateEdgeInx { get; }
        IWeldDataParam Weld { get; }
        string OriginalModelId { get; }
        PlateType PlateType { get; }
    }

    /// <summary>
    /// This contract offers both a member and a plate as the cutter and both as the modified part.
    /// Normally one of each pair is set, and the contract does not stop both from being set.
    /// </summary>
    public interface IMemberCutPlateParam
    {
        IConnectedBeam CuttingMember { get; }
        IPlate CuttingPlate { get; }
        PlateSideCode CuttingSurface { get; }
        IConnectedBeam ModifiedMember { get; }
        IPlate ModifiedPlate { get; }
        /// <summary>
        /// RemainingPart here is a PlateSideCode, while IFinPlateParam uses AddedMemberPartCode
        /// under the same name. Values of the two cannot be swapped.
        /// </summary>
        PlateSideCode RemainingPart { get; }
        double Offset { get; }
        bool IsWeld { get; }
        IWeldDataParam Weld { get; }
        IWeldDataParam FlangesWeld { get; }
        PlateAdjustmentType PlateAdjustment { get; }

        CutMethod Method { get; }

        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }

        int DesignMemberId { get; }

    }

    /// <summary>
    /// IPlate2PlateParam mirrors the end plate geometry block. PositionOnMember1 places the joint
    /// along Member1.
    /// </summary>
    public interface IPlate2PlateParam
    {
        ConnectionType ConnectionType { get; }
        PlateSizeMethodTypes PlateSizeMethod { get; }
        double OffsetTop { get; }
        double OffsetBottom { get; }
        double OffsetLeft { get; }
        double OffsetRight { get; }
        double OuterRadius { get; }
        double InnerRadius { get; }
        double HorizontalShift { get; }
        double HeightOfWeldedEp { get; }
        double WidthOfWeldedEp { get; }

        /// <summary>
        /// Thickness of end plate.
        /// </summary>
        double Thickness { get; }

        /// <summary>
        /// Name of a material used for this fin plate.
        /// </summary>
        string PlateMaterialName { get; }

        /// <summary>
        /// Die plate parameters.
        /// </summary>
        IList<PlateEditorData> ShapeData { get; }

        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }

        IConnectedBeam Member1 { get; }
        IConnectedBeam Member2 { get; }

        /// <summary>
        ///  Position of secondary beam connection on main member.
        /// </summary>
        double PositionOnMember1 { get; }

        /// <summary>
        /// IWeldable implementation
        /// </summary>
        bool IsWeld { get; }

        /// <summary>
        ///  Weld connection between Member 1 and plate
        /// </summary>
        IWeldDataParam Weld { get; }

        /// <summary>
        ///  Weld connection between Member 2 flange and plate. Weld web is "Weld". 
        /// </summary>
        IWeldDataParam FlangesWeld { get; }

        /// <summary>
        /// Connector properties for end plate
        /// </summary>
        IFastening Fastening { get; }

        /// <summary>
        /// Anchor properties for finplate
        /// </summary>
        IAnchoring Anchoring { get; }
    }
    /// <summary>
    /// This is the general plate placement block plus BeginOffsetX, EndOffsetX and OffsetY, which
    /// trim or shift the stiffener along the member, and DesignMemberId.
    /// </summary>
    public interface IMemberLongitudinalStiffenerParam
    {
        PlateShapeCode Shape { get; }
        double ShapeParam1 { get; }
        double ShapeParam2 { get; }
        double ShapeParam3 { get; }
        double ShapeParam4 { get; }
        GeometricItems.Region CustomGeometry { get; }
        IEnumerable<double> CoordSystem { get; }
        PlateRelatedTo LocRelatedTo { get; }
        Point3D LocJointPoint { get; }
        Point3D LocJointRotation { get; }
        IConnectedBeam LocMember { get; }
        IConnectionPart LocPlate { get; }
        ConnectionPartType LocType { get; }
        PositionCode LocLocation { get; }
        double LocXposition { get; }
        double LocYposition { get; }
        double LocPitch { get; }
        double LocRotation { get; }
        bool LocIsWelded { get; }
        int PlateEdgeInx { get; }
        IWeldDataParam Weld { get; }
        string OriginalModelId { get; }
        PlateType PlateType { get; }
        double Thickness { get; }
        string PlateMaterialName { get; }
        IList<PlateEditorData> ShapeData { get; }

        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }

        double BeginOffsetX { get; }
        int DesignMemberId { get; }
        double EndOffsetX { get; }
        double OffsetY { get; }
    }

    /// <summary>
    /// The Tube* values only apply to tube members. For other sections they go unused, and the type
    /// allows any value.
    /// </summary>
    public interface IMemberTransversalStiffenerParam
    {
        IConnectedBeam Member { get; }
        AddedMemberPartCode RemainingPart { get; }
        IConnectedBeam ReferenceMember { get; }
        PlateSideCode ReferenceBoundingBoxSide { get; }
        PositionCode Location { get; }
        double PosOnMember { get; }
        double Rotation { get; }
        double StiffenerWidth { get; }
        bool ChamferCorners { get; }
        double ChamferSize { get; }
        /// <summary>
        /// NumberOfStiffeners is an int with no range in the type. Delta is the spacing between
        /// stiffeners, so with a count of 1 the Delta value has no effect on placement.
        /// </summary>
        int NumberOfStiffeners { get; }
        double Delta { get; }
        double Gap { get; }
        double OffsetTop { get; }
        double OffsetBottom { get; }
        IWeldDataParam Weld { get; }
        PlateShapeCode TubeStiffShape { get; }
        double TubeCircStiffDiam { get; }
        double TubeRectStiffWidth { get; }
        double TubeRectStiffHeight { get; }
        double TubeRectStiffRotation { get; }
        bool IsCapPlate { get; }
        /// <summary>
        /// CapPlateOffset reuses the NumberGroups type of the bolt grids, so its content is grouped
        /// distances rather than a single number.
        /// </summary>
        Parameters.NumberGroups CapPlateOffset { get; }

        IConnectionPart ReferenceEntity { get; }
        double Thickness { get; }
        string PlateMaterialName { get; }
        IList<PlateEditorData> ShapeData { get; }

        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }

        int DesignMemberId { get; }
    }

    /// <summary>
    /// This is identical to IGeneralWeldParam plus DesignMemberId. Keep the weld members in step.
    /// </summary>
    public interface IMemberGeneralWeldParam
    {
        GeneralWeldPlacement WeldPlacement { get; }
        IConnectedBeam WeldedMemberEdge { get; }
        IPlate WeldedPlateEdge { get; }
        /// <summary>
        /// WeldedEdgeInx (a single edge) and WeldedEdgeIndexes (a set) both exist. The contract
        /// does not say which one a reader should prefer when both are filled.
        /// </summary>
        int WeldedEdgeInx { get; }
        Integers WeldedEdgeIndexes { get; }
        IConnectedBeam WeldedMemberSurface { get; }
        IPlate WeldedPlateSurface { get; }
        int SurfaceEdgeInx { get; }
        IWeldDataParam Weld { get; }

        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }

        int DesignMemberId { get; }
    }

    public interface IGeneralWeldParam
    {
        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }

        GeneralWeldPlacement WeldPlacement { get; }
        IConnectedBeam WeldedMemberEdge { get; }
        IPlate WeldedPlateEdge { get; }
        int WeldedEdgeInx { get; }
        Integers WeldedEdgeIndexes { get; }
        IConnectedBeam WeldedMemberSurface { get; }
        IPlate WeldedPlateSurface { get; }
        int SurfaceEdgeInx { get; }
        IWeldDataParam Weld { get; }
    }

    /// <summary>
    /// CutPartOnMem1 and CutPartOnMem2 name the kept side on each of the two objects. KeptPartCode
    /// is a separate untyped int, so its meaning is not checked by the compiler.
    /// </summary>
    public interface IMemberCutBeamParam
    {
        CutPart CutPartOnMem1 { get; }
        CutPart CutPartOnMem2 { get; }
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

        int DesignMemberId { get; }

    }

    /// <summary>
    /// IGussetPlateParam describes a gusset set by its overall size, while IGussetParam describes
    /// one set by its connected member and its bolt or anchor layout. The two are separate
    /// contracts and do not inherit from each other.
    /// </summary>
    public interface IGussetPlateParam
    {
        double Thickness { get; }

        /// <summary>
        /// Name of a material used for this fin plate.
        /// </summary>
        string PlateMaterialName { get; }

        /// <summary>
        /// Die plate parameters.
        /// </summary>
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
        IConnectionPart BottomObject { get; }
        IConnectionPart SideObject { get; }
        /// <summary>
        /// ConnectedWebs is a sequence that may be empty. AdjustWebs and AreWeldedWebs then have no
        /// webs to act on.
        /// </summary>
        IEnumerable<IConnectedBeam> ConnectedWebs { get; }
        double WebCutOffset { get; }
        PositionCode Placement { get; }        
        bool AdjustWebs { get; }
        bool CutGussetPlate { get; }
        double GussetShift { get; }
        IWeldDataParam Weld { get; }
        bool AreWeldedWebs { get; }
    }

    /// <summary>
    /// This carries both PlateWeld and Weld, each an IWeldDataParam, so consumers must pick the
    /// right one by purpose rather than by type.
    /// </summary>
    public interface IGussetParam
    {
        double Thickness { get; }
        string PlateMaterialName { get; }
        IList<PlateEditorData> ShapeData { get; }
        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }


        /// <summary>
        /// The beam that is being connected (to be cut)
        /// </summary>
        IConnectedBeam ConnectedMember { get; }

        /// <summary>
        /// Describes the member that is being connected (to be cut)
        /// </summary>
        ConnectedToType ConnectedTo { get; }

        /// <summary>
        /// Flange/plate that the member is being connected to
        /// </summary>
        IConnectionPart BottomObject { get; }

        /// <summary>
        /// Web/plate that the member is being connected to
        /// </summary>
        IConnectionPart SideObject { get; }

        /// <summary>
        /// The width of the top side of the gusset plate measured from the nearest (top) flange/plate.
        /// </summary>
        double PlateWidth { get; }


        /// <summary>
        /// The height of the side of the gusset plate measured from the nearest web/plate.
        /// </summary>
        double PlateHeight { get; }

        /// <summary>
        /// Position from the centre of the flange/plate to the centreline of the beam.
        /// </summary>
        double PlatePositionX { get; }

        /// <summary>
        /// Shape of the gusset plate.
        /// </summary>
        PlateShapeCode PlateShapeCode { get; }

        /// <summary>
        /// Shape parameter 1. Value is different for a difefnet shape.
        /// </summary>
        double PlateShapeParam1 { get; }

        /// <summary>
        /// Shape parameter 2. Value is different for a difefnet shape.
        /// </summary>
        double PlateShapeParam2 { get; }

        /// <summary>
        /// Weld details between the plate and the beam.
        /// </summary>
        IWeldDataParam PlateWeld { get; }

        /// <summary>
        /// Eccentricity of the connection, can be measured as a distance between the flange/plate and the centre of gravity of the connection bolt groups.
        /// </summary>
        double PlateEccentricity { get; }

        /// <summary>
        /// Plate/flange that is being connected to.
        /// </summary>
        IConnectionPart ConnectedToPlate { get; }

        /// <summary>
        /// Gusset plate's reference object which should be considered during generating of the strut connection.
        /// </summary>
        IPlate ConnectedPlate { get; }

        /// <summary>
        /// Gap between the flanges/plates.
        /// </summary>
        double ConnectionGap { get; }

        /// <summary>
        /// Position of the connection nearest to edge of the gusset plate measured vertically from the end of the gusset plate.
        /// </summary>
        PositionCode ConnectionAlignment { get; }

        /// <summary>
        /// Notch between members and gusset plate. Defines distance in the web of the member measured from the end of the member bolt group to the notch in the member.
        /// </summary>
        GussetNotchType ConnectionNotch { get; }

        /// <summary>
        /// Notch between members. Distance of gusset plate's free edge from the member flange.
        /// </summary>
        double ConnectionNotchGap { get; }

        /// <summary>
        /// Connection type.
        /// </summary>
        ConnectionType ConnectionType { get; }

        /// <summary>
        /// IWeldable implementation
        /// </summary>
        IWeldDataParam Weld { get; }

        /// <summary>
        /// Anchoring connectors
        /// </summary>
        IAnchoring Anchoring { get; }

        /// <summary>
        /// Fastening connectors
        /// </summary>
        IFastening Fastening { get; }
    }

    /// <summary>
    /// The direction and the local axes are given as separate scalar components (DirVect*,
    /// LCSYVect*, LCSZVect*). Nothing in the type keeps them normalised or orthogonal. For example,
    /// a direction of (0, 0, 2) is accepted as it stands.
    /// </summary>
    public interface IMemberAddedMemberParam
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
        /// <summary>
        /// MirrorY and MirrorZ are independent flags, so both can be set together.
        /// </summary>
        bool MirrorZ { get; }
        bool MirrorY { get; }
        MemberRelatedTo LocRelatedTo { get; }
        int AddedMemberPlateIndex { get; }
        double AddedMemberLen1 { get; }
        double AddedMemberLen2 { get; }
        IConnectedBeam LocMember { get; }
        IConnectionPart LocPlate { get; }
        ConnectionPartType LocType { get; }
        PositionCode LocLocation { get; }
        int PlateEdgeInx { get; }
        double LocXposition { get; }
        double LocYposition { get; }
        double LocPitch { get; }
        double LocRotation { get; }
        AddedMemberType AddedMemberType { get; }
        IWeldDataParam Weld { get; }
        GeometricItems.Region CustomGeometry { get; }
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

        int DesignMemberId { get; }
    }


    /// <summary>
    /// This has the same restraint fields as ILateralTorsionalRestraintParam plus DesignMemberId.
    /// Keep the two in step.
    /// </summary>
    public interface IMemberLatTorRestraintParam
    {
        IPlate SupportedPlate { get; }
        /// <summary>
        /// When FullPlateLength is true, RestraintXposition and RestraintLength describe a span
        /// that the full length already covers. The contract keeps both values regardless.
        /// </summary>
        bool FullPlateLength { get; }
        double RestraintXposition { get; }
        double RestraintLength { get; }
        RestraintType RestraintType { get; }
        /// <summary>
        /// DiscreteSpacing belongs with discrete RestraintType values. A spacing of zero is not
        /// excluded by the type.
        /// </summary>
        double DiscreteSpacing { get; }
        SupportTypeInDirrection TorsionalRestraintType { get; }
        double TorsionalRestraintStiffness { get; }
        SupportTypeInDirrection LateralRestraintType { get; }
        double LateralRestraintStiffness { get; }

        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }

        int DesignMemberId { get; }

    }

    public interface ILateralTorsionalRestraintParam
    {
        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }

        IPlate SupportedPlate { get; }
        bool FullPlateLength { get; }
        double RestraintXposition { get; }
        double RestraintLength { get; }
        RestraintType RestraintType { get; }
        double DiscreteSpacing { get; }
        SupportTypeInDirrection TorsionalRestraintType { get; }
        double TorsionalRestraintStiffness { get; }
        SupportTypeInDirrection LateralRestraintType { get; }
        double LateralRestraintStiffness { get; }
    }

    public interface IRectPlateByPosOnBeamParam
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
        double PositionOnBeam { get; }
        IConnectedBeam Beam { get; }
        Plane3D ReferencePlane { get; }
        double Offset { get; }
        PlatePlaneType PlaneOnPlate { get; }
        /// <summary>
        /// CuttingPlanes may be an empty sequence. CuttingPlaneOffset then has no plane to shift.
        /// </summary>
        IEnumerable<CI.Geometry3D.Plane3D> CuttingPlanes { get; }
        double CuttingPlaneOffset { get; }
        ConnectionPartType PartType { get; }


    }

    public interface IRectPlateByPlaneAndLineParam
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
        double Offset { get; }
        Plane3D ReferencePlane { get; }
        IPolyLine3D ReferenceLine { get; }
        PlatePlaneType PlaneOnPlate { get; }
        ConnectionPartType PartType { get; }

    }

    /// <summary>
    /// The widener is positioned by ExtendedPlate (the plate it enlarges), ConnectedPlate, Offset
    /// and PositionCode, and its outline by WidenerShapeCode with two shape parameters.
    /// </summary>
    public interface IPlateWidenerParam
    {
        /// <summary>
        /// Thickness of widener plate.
        /// </summary>
        double Thickness { get; }

        /// <summary>
        /// Name of a material used for this plate.
        /// </summary>
        string PlateMaterialName { get; }

        /// <summary>
        /// Die plate parameters.
        /// </summary>
        IList<PlateEditorData> ShapeData { get; }

        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }

        double Width { get; }
        double Height { get; }
        double Offset { get; }
        PositionCode PositionCode { get; }
        IPlate ExtendedPlate { get; }
        IPlate ConnectedPlate { get; }
        PlateShapeCode WidenerShapeCode { get; }
        double ShapeParam1 { get; }
        double ShapeParam2 { get; }
        IWeldDataParam Weld { get; }
    }

    /// <summary>
    /// This carries both AddedMemberData and GeneralPlateData. NvolType indicates which of the two
    /// describes the removed volume, so the other one may be unset.
    /// </summary>
    public interface INegativeVolumeParam
    {
        int OperationId { get; }

        bool Imported { get; }
        string Name { get; }
        bool IsActive { get; }


        AddedMemberData AddedMemberData { get; }
        GeneralPlateData GeneralPlateData { get; }
        NvolType NvolType { get; }

    }
}
