namespace SyneLin.Connections.Data
{
    using SyneLin.Connections.Data.Annotations;
    using SyneLin.Connections.Model;
    using SyneLin.OpenModel.Parameters;
    using System.Runtime.Serialization;

    /// <summary>
    /// Fin plate data
    /// </summary>
    [DataContract]
    [ConParamInterfaces("SyneLin.Connections.Data.IConnectionPartData")]
    public class FinPlateData : PlateDataBase, IBoltableData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FinPlateData"/> class.
        /// </summary>
        public FinPlateData()
        {
            // Starts as an empty string rather than null, so a freshly created fin plate has a
            // member reference that can be compared or serialized without a null check.
            Member1 = string.Empty;
            // The default is a bolted plate, which is why the anchoring and fastening data below
            // are created up front.
            ConnectionType = ConnectionType.Bolted;
            OffsetTop = 0.0;
            OffsetBottom = 0.0;
            // Lengths in these records look like metres, so this default gap is 20 mm and the
            // default thickness below is also 20 mm.
            Gap = 0.020;
            // Overlap is the only default here that is not a length in millimetres, so check which
            // unit it uses before changing it.
            Overlap = 0.1;
            Thickness = 0.020;
            // Welding is on by default alongside bolting, so the member and plate weld records are
            // always created.
            IsWeld = true;
            // MemberFlangesWeld is not created here and stays null until it is set or
            // deserialized, unlike the other weld records.
            MemberWeld = new WeldData();
            PlateWeld = new WeldData();
            Anchoring = new AnchoringData();
            // Every aggregated record except MemberFlangesWeld starts non-null, so a default
            // instance can be serialized and its parameters wrapped without null checks.
            Fastening = new FasteningData();
        }

        /// <summary>
        /// Gets or sets the type of connection
        /// </summary>
        [DataMember]
        public ConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Gets or sets the top offset
        /// </summary>
        [DataMember]
        public double OffsetTop { get; set; }

        /// <summary>
        /// Gets or sets the bottom offset
        /// </summary>
        [DataMember]
        public double OffsetBottom { get; set; }

        /// <summary>
        /// Gets or sets the gap
        /// </summary>
        [DataMember]
        public double Gap { get; set; }

        /// <summary>
        /// Gets or sets the overlap
        /// </summary>
        [DataMember]
        public double Overlap { get; set; }

        /// <summary>
        /// Gets or sets related member
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectedBeam")]
        public string RelatedMember { get; set; }

        /// <summary>
        /// Gets or sets the member in webs or flanges
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectedBeam")]
        public string Member1 { get; set; }

        /// <summary>
        /// Gets or sets the Remaining part (for cut)
        /// </summary>
        [DataMember]
        public AddedMemberPartCode RemainingPart { get; set; }

        /// <summary>
        /// Gets or sets the plate in webs or flanges
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectionPart")]
        public string Member1Part { get; set; }

        /// <summary>
        /// Gets or sets the position code - applicable for a beam to beam connection
        /// </summary>
        [DataMember]
        public PositionCode PositionCode { get; set; }

        /// <summary>
        /// Gets or sets the state whether fin plate is welded
        /// </summary>
        [DataMember]
        public bool IsWeld { get; set; }

        /// <summary>
        /// Gets or sets the member weld data
        /// </summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData MemberWeld { get; set; }

        /// <summary>
        /// Gets or sets the member flanges weld data
        /// </summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData MemberFlangesWeld { get; set; }

        /// <summary>
        /// Gets or sets the plate weld data
        /// </summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData PlateWeld { get; set; }

        /// <summary>
        /// Gets or sets the anchoring data
        /// </summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IAnchoring, AnchoringParamWrp, AnchoringParam")]
        public AnchoringData Anchoring { get; set; }

        /// <summary>
        /// Gets or sets the fastening data
        /// </summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IFastening, FasteningParamWrp, FasteningParam")]
        public FasteningData Fastening { get; set; }

        /// <summary>
        /// Gets or sets whether a notch is created
        /// </summary>
        [DataMember]
        public bool CreateNotch { get; set; }

        /// <summary>
        /// Gets or sets notch offset (tolerance)
        /// </summary>
        [DataMember]
        public double NotchOffset { get; set; }

        /// <summary>
        /// Gets or sets position is related to
        /// </summary>
        [DataMember]
        public PositionRelatedTo PositionRelatedTo { get; set; }

        /// <summary>
        /// Gets or sets the fin plate height
        /// </summary>
        [DataMember]
        public double Height { get; set; }
    }
}
