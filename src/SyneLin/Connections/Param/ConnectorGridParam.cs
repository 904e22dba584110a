using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace SyneLin.Connections.Param
{
	/// <summary>
	/// Defines a connector grid
	/// </summary>
	public class ConnectorGridParam : ConnectionParamBase, IConnectorGridParam
	{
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
		/// IMember for creating connection
		/// </summary>
        public IConnectedBeam MainConnectedBeam { get; set; }

		/// <summary>
		/// Connected other plates
		/// </summary>
        public IEnumerable<IPlate> ConnectedPlates { get; set; }

		/// <summary>
		/// Anchoring data
		/// </summary>
        public IAnchoring Anchoring { get; set; }

		/// <summary>
		/// Fastening beam to anchor plate - not supported by CAD connection
		/// </summary>
        public IFastening Fastening { get; set; }

		/// <summary>
		/// Fastener type  - not supported by CAD connection
		/// </summary>
		public Data.Fastener FastenerType { get; set; }

		/// <summary>
		/// Block type
		/// </summary>
		public Data.ItemType BlockType { get; set; }

		/// <summary>
		/// Existing block
		/// </summary>
		public IConcreteBlock ExistingBlock { get; set; }

		/// <summary>
		/// New concrete block to create
		/// </summary>
        public IConcreteBlockParam NewConcreteBlock { get; set; }

		/// <summary>
		/// Anchor beam plate
		/// </summary>
        public IPlate AnchorBeamPlate{ get; set; }

		/// <summary>
		/// Specify whether plate is left or right to beam - not supported by CAD connection
		/// </summary>
		public Data.PlateSideCode PlateSide { get; set; }

		/// <summary>
		/// Anchor plate
		/// </summary>
        public IPlate AnchorPlate { get; set; }

		/// <summary>
		/// Main plate (not anchor plate)
		/// </summary>
        public IPlate MainPlate { get; set; }

		/// <summary>
		/// Flanges weld i-beam
		/// </summary>
        public IWeldDataParam FlangesWeld { get; set; }

		/// <summary>
		/// Web weld i-beam
		/// </summary>
        public IWeldDataParam WebWeld { get; set; }

		/// <summary>
		/// Shear lug weld i-beam
		/// </summary>
        public IWeldDataParam ShearLugWeld { get; set; }

		/// <summary>
		/// How grid space is defined - not supported by CAD connection
		/// </summary>
		public Data.DefinedBy DefinedBy { get; set; }

		/// <summary>
		/// Z-beam coordinates
		/// </summary>
        public IEnumerable<double> CoordSystem { get; set; }

		/// <summary>
		/// Default constructor
		/// </summary>
		public ConnectorGridParam(): base()
		{
			// Anchoring and Fastening must be non-null before Init runs, because Init replaces
			// only the ones that are already set.
			this.Anchoring = new AnchoringParam();
			this.Fastening = new FasteningParam();
            this.NewConcreteBlock = new ConcreteBlockParam();

            // The three welds start as separate WeldDataParam instances, so editing one weld never
            // changes another.
            this.FlangesWeld = new WeldDataParam();
            this.WebWeld = new WeldDataParam();
            this.ShearLugWeld = new WeldDataParam();
            // Init runs last so that base.Init and the Anchoring and Fastening reset both act on a
            // fully populated object.
            this.Init();
        }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="connectedPlates">Connected plates</param>
		/// <param name="anchoring">Anchoring data</param>
        public ConnectorGridParam(IEnumerable<IPlate> connectedPlates, IAnchoring anchoring)
		{
			// This constructor does not call Init, and Fastening, NewConcreteBlock and the three
			// welds stay null until a caller assigns them.
			ConnectedPlates = connectedPlates;
			Anchoring = anchoring;
		} 

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="connectedPlates">Connected plates</param>
		/// <param name="fastening">Fastening data</param>
        public ConnectorGridParam(IEnumerable<IPlate> connectedPlates, IFastening fastening)
		{
			// This constructor does not call Init, and Anchoring, NewConcreteBlock and the three
			// welds stay null until a caller assigns them.
			ConnectedPlates = connectedPlates;
			Fastening = fastening;
		}

        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectorGridParam(IConnectorGridParam oldGridParam)
        {
            // This is a shallow copy. Every reference member is shared with oldGridParam, so a
            // change to ConnectedPlates, a plate, a weld or the anchoring through one object shows
            // up in the other. A null oldGridParam throws NullReferenceException here.
            this.OperationId = oldGridParam.OperationId;
            this.Imported = oldGridParam.Imported;
            this.Name = oldGridParam.Name;
            this.IsActive = oldGridParam.IsActive;
            this.MainConnectedBeam = oldGridParam.MainConnectedBeam;
            this.ConnectedPlates = oldGridParam.ConnectedPlates;
            this.Anchoring = oldGridParam.Anchoring;
            this.Fastening = oldGridParam.Fastening;
            this.FastenerType = oldGridParam.FastenerType;
            this.BlockType = oldGridParam.BlockType;
            this.ExistingBlock = oldGridParam.ExistingBlock;
            this.NewConcreteBlock = oldGridParam.NewConcreteBlock;
            this.AnchorBeamPlate = oldGridParam.AnchorBeamPlate;
            this.PlateSide = oldGridParam.PlateSide;
            this.AnchorPlate = oldGridParam.AnchorPlate;
            this.MainPlate = oldGridParam.MainPlate;
            this.FlangesWeld = oldGridParam.FlangesWeld;
            this.WebWeld = oldGridParam.WebWeld;
            this.ShearLugWeld = oldGridParam.ShearLugWeld;
            this.DefinedBy = oldGridParam.DefinedBy;
            this.CoordSystem = oldGridParam.CoordSystem;
        }

		/// <summary>
		/// This resets to defaults. After it runs, Anchoring and Fastening each point to a fresh
		/// default instance if they were non-null, and any value in them is discarded. A member
		/// that was null stays null.
		/// </summary>
		protected override void Init()
		{
			// Base defaults are applied before the local members are reset.
			base.Init();
			// The null check keeps an unset Anchoring unset, so Init never creates anchoring data
			// on an object that had none.
			if (Anchoring != null)
				Anchoring = new AnchoringParam();
			// The same rule applies to Fastening. It is replaced only when it was already present.
			if (Fastening != null)
				Fastening = new FasteningParam();
		}
    }
}
