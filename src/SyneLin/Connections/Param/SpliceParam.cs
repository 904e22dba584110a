using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Parameters;
using System.Collections.Generic;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.Connections.Param;

namespace SyneLin.Connections.Param
{
    /// <summary>
    /// Connection parameters
    /// </summary>
    public class SpliceParam :ConnectionParamBase, ISpliceParam, IConnectionPartData
    {

        /// <summary>
        /// The default splice starts with its own weld, transversal weld, anchoring and fastening
        /// objects, so two SpliceParam instances never share these.
        /// </summary>
        public SpliceParam()
        {
            // Weld and TransversalWeld are separate instances, so settings on the longitudinal
            // weld do not leak into the transversal one.
            this.Weld = new WeldDataParam();
            this.TransversalWeld = new WeldDataParam();
            // Anchoring and Fastening are both created even though a splice usually uses only one.
            // This keeps both non-null for code that reads either without a null check.
            this.Anchoring = new AnchoringParam();
            this.Fastening = new FasteningParam();
            // Init is called after every member above is assigned, so any reset it performs sees
            // the non-null defaults rather than nulls.
            this.Init();
        }

        /// <summary>
        /// Gets or sets the plate thickness. 
        /// </summary>
        public double Thickness { get; set; }

        /// <summary>
        /// Gets or sets the plate material name. 
        /// </summary>
        public string PlateMaterialName { get; set; }

        /// <summary>
        /// Gets or sets shape data - used for CAD connections
        /// </summary>
        public IList<PlateEditorData> ShapeData { get; set; }

        /// <summary>
        /// Operation ID
        /// </summary>
        public int OperationId { get; set; }

        /// <summary>
        /// Marked as imported (not supported by CAD connection)
        /// </summary>
        public bool Imported { get; set; }

        /// <summary>
        /// Name of defined connection
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Define if the connection is added to the calculation. If the connection is inactive then not call the connection calculation (for activating of calculation effects required on connected members) method.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Member
        /// </summary>
        public IConnectedBeam Member { get; set; }

        /// <summary>
        /// Member2 to create splice between two beams
        /// </summary>
        public IConnectedBeam Member2 { get; set; }

        /// <summary>
        /// Connected plate, when creating a splice
        /// </summary>
        public IConnectionPart ConnectedPlate { get; set; }

        /// <summary>
        /// Connection type
        /// </summary>
        public ConnectedToType ConnectedTo { get; set; }

        /// <summary>
        /// Width beam's left flange
        /// </summary>
        public double B1 { get; set; }

        /// <summary>
        /// Width beam's right flange
        /// </summary>
        public double B2 { get; set; }

        /// <summary>
        /// Offset beam's left flange
        /// </summary>
        public double Offset1 { get; set; }

        /// <summary>
        /// Offset beam's right flange
        /// </summary>
        public double Offset2 { get; set; }

        /// <summary>
        /// TopOfSteel of beam offset
        /// </summary>
        public double TopOfSteelOffset { get; set; }

        /// <summary>
        /// Height
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Splice position
        /// </summary>
        public PlateSideCode NewSplicePosition { get; set; }

        /// <summary>
        /// Existing splice
        /// </summary>
        public IConnectionPart ExistingSplice { get; set; }

        /// <summary>
        /// True if symmetrical
        /// </summary>
        public bool IsSymmetrical { get; set; }

        /// <summary>
        /// Connection type
        /// </summary>
        public ConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Welding i_core
        /// </summary>
        public IWeldDataParam Weld{ get; set; }

        /// <summary>
        /// Welding transversal
        /// </summary>
        public IWeldDataParam TransversalWeld { get; set; }

        /// <summary>
        /// Anchoring
        /// </summary>
        public IAnchoring Anchoring { get; set; }

        /// <summary>
        /// Fastening
        /// </summary>
        public IFastening Fastening { get; set; }

        /// <summary>
        /// BackingPlate
        /// Is backing plate defined
        /// </summary>
        public bool IsBackingPlate { get; set; }

        /// <summary>
        /// Back thickness of backing plate
        /// </summary>
        public double BackingPlateThickness { get; set; }
        
        /// <summary>
        /// Offset of backing plate
        /// </summary>
        public double BackingPlateOffset { get; set; }

        /// <summary>
        /// Backplate position related to beam web
        /// </summary>
        public PositionRelatedTo PositionRelatedTo { get; set; }

        /// <summary>
        /// Gap between beams
        /// </summary>
        public double Gap { get; set; }
    }
}
