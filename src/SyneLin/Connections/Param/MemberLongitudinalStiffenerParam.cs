using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using SyneLin.Connections;
using System.Collections;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;

namespace SyneLin.Connections.Param
{
    /// <summary>
    /// Parameters for the semi-prepared plates.
    /// </summary>
    public class MemberLongitudinalStiffenerParam : ConnectionParamBase, IMemberLongitudinalStiffenerParam
    {
        #region IPlateParam
        /// <summary>
        /// Plate outlines can be modified according to the rolling direction of the plate,
        /// and there are other embedded shapes settings. 
        /// </summary>
        public Data.PlateShapeCode Shape { get; set; }

        /// <summary>
        /// Shape parameter, for example the angle at the base of trapezoidal element
        /// </summary>
        public double ShapeParam1 { get; set; }

        /// <summary>
        /// Shape parameter, for example the height of the trapezoidal element
        /// </summary>
        public double ShapeParam2 { get; set; }

        /// <summary>
        /// Shape parameter, for example the angle at the top of the trapezoidal element  
        /// </summary>
        public double ShapeParam3 { get; set; }

        /// <summary>
        /// Shape parameter, for example the chord of the trapezoidal element 
        /// </summary>
        public double ShapeParam4 { get; set; }

        /// <summary>
        /// Input parameter of custom geometry for plate geometry associated with a member
        /// line (parameter Joint type = useCustomGeometry)
        /// </summary>
        public GeometricItems.Region CustomGeometry { get; set; }

        /// <summary>
        /// Rotated by angle theta in YZ plane alpha and in XZ plane beta angle
        /// </summary>
        public IEnumerable<double> CoordSystem { get; set; } // 0 - alpha 1 - beta

        /// <summary>
        /// Related to flange upper/lower
        /// </summary>
        public Data.PlateRelatedTo LocRelatedTo { get; set; }

        /// <summary>
        /// Coordinates of the joint point
        /// </summary>
        public Point3D LocJointPoint { get; set; }

        /// <summary>
        /// Upper flange rotation - angle between flange plane and y axis in local CSys
        /// </summary>
        public Point3D LocJointRotation { get; set; }

        /// <summary>
        /// Associated connected beam
        /// </summary>
        public Model.IConnectedBeam LocMember { get; set; }

        /// <summary>
        /// Associated plate
        /// </summary>
        public Model.IConnectionPart LocPlate { get; set; }

        /// <summary>
        /// Kind of connection part the location refers to, alongside LocMember and LocPlate.
        /// </summary>
        public Model.ConnectionPartType LocType { get; set; }

        /// <summary>
        /// Relative position in the member: Start/End
        /// </summary>
        public Data.PositionCode LocLocation { get; set; }

        /// <summary>
        /// X-position edges according to member part
        /// </summary>
        public double LocXposition { get; set; }

        /// <summary>
        /// Y-position edges according to member part
        /// </summary>
        public double LocYposition { get; set; }

        /// <summary>
        /// Pitch distance between screws in the Y direction
        /// </summary>
        public double LocPitch { get; set; }

        /// <summary>
        /// Angle of rotation in the flange plane
        /// </summary>
        public double LocRotation { get; set; }

        /// <summary>
        /// If true - overrides the default weld param
        /// </summary>
        public bool LocIsWelded { get; set; }

        /// <summary>
        /// Defines which plate edge properties to override: None, edge1 - left side, ..., edge4- right side.
        /// </summary>
        public int PlateEdgeInx { get; set; }

        /// <summary>
        /// Locally overrides welding settings from base connection definition.
        /// Used only if IsWelded is true
        /// </summary>
        public IWeldDataParam Weld { get; set; }

        /// <summary>
        /// Identifier of the model object is used in the SteelFactory portal as a plate model identifier.
        /// For working with plates, it is always the correct identifier.
        /// </summary>
        public string OriginalModelId { get; set; }

        /// <summary>
        /// For user interface
        /// </summary>
        public Data.PlateType PlateType {
            // Kept for the user interface.
            get; set;
        }

        /// <summary>
        /// Material thickness
        /// </summary>
        public double Thickness {
            // Same unit as the other geometry values of the plate.
            get; set;
        }

        /// <summary>
        /// Material name.
        /// </summary>
        public string PlateMaterialName {
            // Name of the plate material, looked up by text.
            get; set;
        }

        /// <summary>
        /// This is a common base for data, that editor needs.
        /// </summary>
        public IList<SyneLin.Connections.Data.PlateEditor.PlateEditorData> ShapeData { get; set; }
        #endregion

        #region IOperationId
        /// <summary>
        /// Id of a operation, that has created the model
        /// </summary>
        public int OperationId { get; set; }
        #endregion

        #region ITemplateParam
        /// <summary>
        /// Marks a parameter set that was imported rather than created in the editor.
        /// </summary>
        public bool Imported { get; set; }
        #endregion
        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Whether this operation is applied.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Distance by which the stiffener begins, measured along the member's X axis, paired with
        /// EndOffsetX at the other end.
        /// </summary>
        public double BeginOffsetX { get; set; }

        /// <summary>
        /// Identifier of the design member the stiffener is placed on.
        /// </summary>
        public int DesignMemberId { get; set; }

        /// <summary>
        /// Distance by which the stiffener ends along the member's X axis.
        /// </summary>
        public double EndOffsetX { get; set; }

        /// <summary>
        /// Offset of the stiffener across the member in its Y direction.
        /// </summary>
        public double OffsetY { get; set; }

        /// <summary>
        /// Initialises only the weld settings. Shape, offsets and location keep their type defaults
        /// (zero, null, first enum value) until set.
        /// </summary>
        public MemberLongitudinalStiffenerParam()
        {
            // A fresh stiffener starts with its own weld settings object. The weld holds the
            // default local settings, which take effect only once LocIsWelded is set to true.
            this.Weld = new WeldDataParam();

            // Runs after Weld is assigned, so whatever Wire does with this instance already sees a
            // non-null Weld rather than a default one.
            Singletons.DualInstanceHolder094.Wire(this);
        }
    }


    /// <summary>
    /// Parameters for the semi-prepared plates.
    /// </summary>
    public class MemberCutPlateParam : ConnectionParamBase, IMemberCutPlateParam
    {
        #region ICutPlateParam
        /// <summary>
        /// Cutting object
        /// </summary>
        public Model.IConnectedBeam CuttingMember { get; set; }

        /// <summary>
        /// Cutting object
        /// </summary>
        public Model.IPlate CuttingPlate { get; set; }

        /// <summary>
        /// Which side of the cutting object acts as the cutting surface. Either CuttingMember or
        /// CuttingPlate supplies that surface.
        /// </summary>
        public Data.PlateSideCode CuttingSurface { get; set; }

        /// <summary>
        /// Object, which is cut
        /// </summary>
        public Model.IConnectedBeam ModifiedMember { get; set; }

        /// <summary>
        /// Plate that is cut, the counterpart of ModifiedMember when the cut object is a plate
        /// rather than a member.
        /// </summary>
        public Model.IPlate ModifiedPlate { get; set; }

        /// <summary>
        /// The part of plate, which remains in model - side 1 or 2 
        /// </summary>
        public Data.PlateSideCode RemainingPart { get; set; }

        /// <summary>
        /// Offset of cutting surface
        /// </summary>
        public double Offset { get; set; }

        #endregion

        #region ICut_WeldMember
        /// <summary>
        /// Web weld after cutting
        /// </summary>
        public bool IsWeld { get; set; }

        /// <summary>
        /// Weld data - thickness and also defined the weld of a plate into a member.
        /// </summary>
        public IWeldDataParam Weld { get; set; }

        /// <summary>
        /// Weld data - thickness of a weld in a case, that createed operation cuts a plate
        /// with a flanges - weld of an inner side of a cut flange.
        /// </summary>
        public IWeldDataParam FlangesWeld { get; set; }

        /// <summary>
        /// How the cut plate is adjusted to the cutting surface, set together with Method.
        /// </summary>
        public Data.PlateAdjustmentType PlateAdjustment { get; set; }

        /// <summary>
        /// Method of cutting.
        /// </summary>
        public Data.CutMethod Method {
            get; set;
        }
        #endregion

        #region IOperationId
        /// <summary>
        /// Id of a operation, that has created the model
        /// </summary>
        public int OperationId { get; set; }
        #endregion

        #region ITemplateParam
        /// <summary>
        /// Marks a parameter set that was imported rather than created in the editor.
        /// </summary>
        public bool Imported { get; set; }
        #endregion
        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Whether this cut operation is applied.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Identifier of the design member the cut applies to.
        /// </summary>
        public int DesignMemberId { get; set; }

        public MemberCutPlateParam()
        {
            // Both weld objects are created here, so Weld and FlangesWeld are never null right
            // after construction. Each cut gets its own instances, and editing one cut's welds
            // does not change another's.
            this.Weld = new WeldDataParam();
            // FlangesWeld is separate from Weld because it describes the weld on the inner side of
            // a cut flange, which can differ from the web weld.
            this.FlangesWeld = new WeldDataParam();

            // Called last, after both weld objects exist, so the wired instance is fully
            // initialised when it is registered.
            Singletons.DualInstanceHolder094.Wire(this);
        }
    }
}
