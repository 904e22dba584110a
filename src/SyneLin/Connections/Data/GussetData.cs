namespace SyneLin.Connections.Data
{
    using System.Runtime.Serialization;

    using SyneLin.Connections.Data.Annotations;
    using SyneLin.Connections.Model;

    /// <summary>
    /// Gusset data
    /// </summary>
    [DataContract]
    [ConParamInterfaces("SyneLin.Connections.Data.IConnectionPartData")]
    public class GussetData : PlateDataBase, IBoltableData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GussetData"/> class.
        /// </summary>
        public GussetData()
        {
            // Lengths appear to be in metres, so the default gusset is 150 by 150 mm.
            PlateWidth = 0.150;
            PlateHeight = 0.150;
            PlateShapeCode = PlateShapeCode.Rectangular;
            // By default the gusset is centred along the flange.
            ConnectionAlignment = PositionCode.Center;
            ConnectionNotch = GussetNotchType.None;
            // Gussets default to welded, unlike fin plates, which default to bolted; the fastening
            // data is still created so a switch to bolts needs no extra setup.
            ConnectionType = ConnectionType.Welded;
            Weld = new WeldData();
            PlateWeld = new WeldData();
            Anchoring = new AnchoringData();
            // All four aggregated records start non-null so parameter wrapping and serialization
            // never meet a null in a default instance.
            Fastening = new FasteningData();
        }

        /// <summary>
        /// Gets or sets the object which is connected
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectedBeam")]
        public string ConnectedMemberPath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating how the gusset plate is connected
        /// </summary>
        [DataMember]
        public ConnectedToType ConnectedTo { get; set; }

        /// <summary>
        /// Gets or sets the bottom connection part (flange or plate)
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectionPart")]
        public string BottomObjectPath { get; set; }

        /// <summary>
        /// Gets or sets the side connection part (flange or plate)
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectionPart")]
        public string SideObjectPath { get; set; }
            
        /// <summary>
        /// Gets or sets the width of plate
        /// </summary>
        [DataMember]
        public double PlateWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of plate
        /// </summary>
        [DataMember]
        public double PlateHeight { get; set; }

        /// <summary>
        /// Gets or sets the shift of plate in X-axis
        /// </summary>
        [DataMember]
        public double PlatePositionX { get; set; }

        /// <summary>
        /// Gets or sets the plate shape
        /// </summary>
        [DataMember]
        public PlateShapeCode PlateShapeCode { get; set; }

        /// <summary>
        /// Gets or sets the plate shape parameter 1
        /// </summary>
        [DataMember]
        public double PlateShapeParam1 { get; set; }

        /// <summary>
        /// Gets or sets the plate shape parameter 2
        /// </summary>
        [DataMember]
        public double PlateShapeParam2 { get; set; }

        /// <summary>
        /// Gets or sets the plate weld properties
        /// </summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData PlateWeld { get; set; }

        /// <summary>
        /// Gets or sets the plate eccentricity
        /// </summary>
        [DataMember]
        public double PlateEccentricity { get; set; }

        /// <summary>
        /// Gets or sets the object which is connected
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectionPart")]
        public string ConnectedToPlatePath { get; set; }

        /// <summary>
        /// Gets or sets the object which is connected
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IPlate")]
        public string ConnectedPlatePath { get; set; }

        /// <summary>
        /// Gets or sets the gap between flanges
        /// </summary>
        [DataMember]
        public double ConnectionGap { get; set; }

        /// <summary>
        /// Gets or sets the position of gusset plate along a flange
        /// </summary>
        [DataMember]
        public PositionCode ConnectionAlignment { get; set; }

        /// <summary>
        /// Gets or sets the notch data
        /// </summary>
        [DataMember]
        public GussetNotchType ConnectionNotch { get; set; }

        /// <summary>
        /// Gets or sets the notch gap
        /// </summary>
        [DataMember]
        public double ConnectionNotchGap { get; set; }

        /// <summary>
        /// Gets or sets the connection type
        /// </summary>
        [DataMember]
        public ConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Gets or sets the gusset weld
        /// </summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData Weld { get; set; }
        
        /// <summary>
        /// Gets or sets the anchoring
        /// </summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IAnchoring, AnchoringParamWrp, AnchoringParam")]
        public AnchoringData Anchoring { get; set; }

        /// <summary>
        /// Gets or sets the fastening
        /// </summary>
        [AggregatedPropWrpAttribute("IFastening, FasteningParamWrp, FasteningParam")]
        [DataMember]
        public FasteningData Fastening { get; set; }
    }
}
