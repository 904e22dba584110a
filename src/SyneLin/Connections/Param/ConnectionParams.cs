/*
 * Holds the settings for three connection operations (a plate cut, a work plane and a general
 * weld) as plain mutable objects. Each class derives from ConnectionParamBase and pairs every
 * public property with a private backing field. Each setter stores the value as given, with no
 * validation, events or cross-checks between properties. The only work beyond storage is in the
 * constructors: the cut and weld classes create their WeldDataParam objects up front, while the
 * work plane class leaves every member at its default. Callers can then fill the properties in any
 * order.
 */
using SyneLin.Connections.Data;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using CI.Common;
using System;

namespace SyneLin.Connections.Param
{
    #region CutPlateParam
    public class CutPlateParam : ConnectionParamBase, ICutPlateParam
    {
        #region Properties
        private int _id;
        public int OperationId { get { return _id; } set { _id = value; } }

        private bool _isImported;
        public bool Imported { get { return _isImported; } set { _isImported = value; } }

        private String _name;
        public String Name { get => _name; set { _name = value; } }

        private bool _isActive;
        public bool IsActive { get => _isActive; set { _isActive = value; } }

        /// <summary>
        /// The cutting side can be named by a member, a plate, or both. Nothing here requires
        /// exactly one of them to be set, so either or both may stay null.
        /// </summary>
        private IConnectedBeam _cuttingMember;
        public IConnectedBeam CuttingMember { get => _cuttingMember; set { _cuttingMember = value; } }

        private IPlate _cuttingPlate;
        public IPlate CuttingPlate { get => _cuttingPlate; set { _cuttingPlate = value; } }

        private PlateSideCode _cuttingSurface;
        public PlateSideCode CuttingSurface { get => _cuttingSurface; set { _cuttingSurface = value; } }

        /// <summary>
        /// Both the cutting and the modified side have their own member, plate and PlateSideCode,
        /// set independently of each other.
        /// </summary>
        private IConnectedBeam _modifiedMember;
        public IConnectedBeam ModifiedMember { get => _modifiedMember; set { _modifiedMember = value; } }

        private IPlate _modifiedPlate;
        public IPlate ModifiedPlate { get => _modifiedPlate; set { _modifiedPlate = value; } }

        private PlateSideCode _remainingPart;
        public PlateSideCode RemainingPart { get => _remainingPart; set { _remainingPart = value; } }

        /// <summary>
        /// Any double is kept unchanged, including negative values and zero. No unit or range is
        /// enforced here.
        /// </summary>
        private double _offset;
        public double Offset { get => _offset; set { _offset = value; } }

        /// <summary>
        /// IsWeld is a separate flag. Weld and FlangesWeld exist after construction whether it is
        /// true or false, so readers must check the flag themselves.
        /// </summary>
        private bool _isWeld;
        public bool IsWeld { get => _isWeld; set { _isWeld = value; } }

        private IWeldDataParam _weld;
        public IWeldDataParam Weld { get => _weld; set { _weld = value; } }

        private IWeldDataParam _flangesWeld;
        public IWeldDataParam FlangesWeld { get => _flangesWeld; set { _flangesWeld = value; } }

        private PlateAdjustmentType _plateAdjustment;
        public PlateAdjustmentType PlateAdjustment { get => _plateAdjustment; set { _plateAdjustment = value; } }

        private CutMethod _method;
        public CutMethod Method { get => _method; set { _method = value; } }
        #endregion

        #region CTOR
        /// <summary>
        /// Gives each instance two separate WeldDataParam objects, so Weld and FlangesWeld are not
        /// null until a caller assigns null through the setter. Two instances never share these
        /// objects unless a caller assigns the same one to both.
        /// </summary>
        public CutPlateParam() : base()
        {
            Weld = new WeldDataParam();
            FlangesWeld = new WeldDataParam();
        }
        #endregion
    }
    #endregion

    #region Work Plane
    /// <summary>
    /// Unlike the other two classes, this one owns no weld data. Its constructor leaves Name,
    /// Member and Plate null and every number and flag at its zero or false default.
    /// </summary>
    public class WorkPlaneParam : ConnectionParamBase, IWorkPlaneParam, IConnectionPartData
    {
        private int _id;
        public int OperationId { get { return _id; } set { _id = value; } }

        private bool _isImported;
        public bool Imported { get { return _isImported; } set { _isImported = value; } }

        private String _name;
        public String Name { get => _name; set { _name = value; } }

        private bool _isActive;
        public bool IsActive { get => _isActive; set { _isActive = value; } }

        #region Method param
        private WorkPlaneInputMethod _method;
        public WorkPlaneInputMethod Method { get => _method; set { _method = value; } }

        /// <summary>
        /// Param1, Param2 and Param3 are stored without any link to Method. Whatever values are set
        /// remain, even when Method changes.
        /// </summary>
        private double _param1;
        public double Param1 { get => _param1; set { _param1 = value; } }

        private double _param2;
        public double Param2 { get => _param2; set { _param2 = value; } }

        private double _param3;
        public double Param3 { get => _param3; set { _param3 = value; } }

        private Plane3D _plane;
        public Plane3D Plane { get => _plane; set { _plane = value; } }
        #endregion

        #region Fatigue param
        /// <summary>
        /// The fatigue group is stored independently of IsFatigue. The member, plate and coordinate
        /// system keep their values when the flag is false.
        /// </summary>
        private bool _isFatigue;
        public bool IsFatigue { get => _isFatigue; set { _isFatigue = value; } }

        private MemberRelatedTo _coordinateSystem;
        public MemberRelatedTo CoordinateSystem { get => _coordinateSystem; set { _coordinateSystem = value; } }

        private IConnectedBeam _member;
        public IConnectedBeam Member { get => _member; set { _member = value; } }

        private IPlate _plate;
        public IPlate Plate { get => _plate; set { _plate = value; } }


        #endregion

        #region CTOR
        public WorkPlaneParam() : base()
        {
        }
        #endregion

    }
    #endregion
}

namespace SyneLin.Connections.Param
{
    public class GeneralWeldParam : ConnectionParamBase, IGeneralWeldParam, IConnectionPartData
    {
        #region Properties
        private int _id;
        public int OperationId { get { return _id; } set { _id = value; } }

        private bool _isImported;
        public bool Imported { get { return _isImported; } set { _isImported = value; } }

        private String _name;
        public String Name { get => _name; set { _name = value; } }

        private bool _isActive;
        public bool IsActive { get => _isActive; set { _isActive = value; } }

        private GeneralWeldPlacement _weldPlacement;
        public GeneralWeldPlacement WeldPlacement { get => _weldPlacement; set { _weldPlacement = value; } }

        private IConnectedBeam _weldedMemberEdge;
        public IConnectedBeam WeldedMemberEdge { get => _weldedMemberEdge; set { _weldedMemberEdge = value; } }

        private IPlate _weldedPlateEdge;
        public IPlate WeldedPlateEdge { get => _weldedPlateEdge; set { _weldedPlateEdge = value; } }

        /// <summary>
        /// WeldedEdgeInx defaults to 0, and nothing distinguishes that default from a 0 set on
        /// purpose. The setter does not keep it in step with WeldedEdgeIndexes.
        /// </summary>
        private int _edgeInx;
        public int WeldedEdgeInx { get => _edgeInx; set { _edgeInx = value; } }

        /// <summary>
        /// Starts null, because the constructor does not create it. Callers must assign it before
        /// reading its contents.
        /// </summary>
        private Integers _weldedEdgeIndexes;
        public Integers WeldedEdgeIndexes { get => _weldedEdgeIndexes; set { _weldedEdgeIndexes = value; } }

        private IConnectedBeam _weldedMemberSurface;
        public IConnectedBeam WeldedMemberSurface { get => _weldedMemberSurface; set { _weldedMemberSurface = value; } }

        private IPlate _weldedPlateSurface;
        public IPlate WeldedPlateSurface { get => _weldedPlateSurface; set { _weldedPlateSurface = value; } }

        private int _surfaceEdgeInx;
        public int SurfaceEdgeInx { get => _surfaceEdgeInx; set { _surfaceEdgeInx = value; } }

        private IWeldDataParam _weld;
        public IWeldDataParam Weld { get => _weld; set { _weld = value; } }
        #endregion
        #region CTOR
        /// <summary>
        /// Creates only Weld. The edge and surface members, the plates and the index collection
        /// stay null until a caller sets them.
        /// </summary>
        public GeneralWeldParam() : base()
        {
            Weld = new WeldDataParam();
        }
        #endregion
    }
}
