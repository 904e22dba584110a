namespace SyneLin.Connections.Data
{
    using System.Runtime.Serialization;

    using SyneLin.Connections.Data.Annotations;
    using SyneLin.Connections.Model;

    /// <summary>
    /// Plate-to-plate connection data
    /// </summary>
    [DataContract]
    [ConParamInterfaces("SyneLin.Connections.Data.IConnectionPartData")]
    public class Plate2PlateData : EndPlateDataBase, IBoltableData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Plate2PlateData"/> class.
        /// </summary>
        public Plate2PlateData()
        {
            // Member1 starts empty rather than null, while Member2 stays null until it is
            // assigned.
            Member1 = string.Empty;
            SupportWidth = 0.0;
            SupportDepth = 0.0;
            // Both shifts and the support size start at zero; the gap defaults to 20 mm if lengths
            // are in metres.
            Shift = 0.0;
            Shift2 = 0.0;
            Gap = 0.020;
            // Welding is on by default, so the web and flange weld records are always created.
            IsWeld = true;
            Weld = new WeldData();
            FlangesWeld = new WeldData();
            Anchoring = new AnchoringData();
            // Anchoring and fastening start non-null so a default instance can be wrapped as
            // parameters and serialized without null checks.
            Fastening = new FasteningData();
        }

        /// <summary>
        /// Gets or sets the main member path
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectedBeam")]
        public string Member1 { get; set; }

        /// <summary>
        /// Gets or sets the supporting member path
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectedBeam")]
        public string Member2 { get; set; }

        /// <summary>
        /// Gets or sets the position on member 1 (related to main direction of section)
        /// </summary>
        [DataMember]
        public double PositionOnMember1 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether plate is welded
        /// </summary>
        [DataMember]
        public bool IsWeld { get; set; }

        /// <summary>
        /// Gets or sets the weld data web to plate
        /// </summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData Weld { get; set; }

        /// <summary>
        /// Gets or sets the weld data flange to plate
        /// </summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData FlangesWeld { get; set; }

        /// <summary>
        /// Gets or sets the anchoring
        /// </summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IAnchoring, AnchoringParamWrp, AnchoringParam")]
        public AnchoringData Anchoring { get; set; }

        /// <summary>
        /// Gets or sets the fastening
        /// </summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IFastening, FasteningParamWrp, FasteningParam")]
        public FasteningData Fastening { get; set; }
    }
}
