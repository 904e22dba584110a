namespace SyneLin.Connections.Data
{
    using System.Runtime.Serialization;

    using SyneLin.Connections.Data.Annotations;
    using SyneLin.Connections.Model;

    /// <summary>
    /// Data of gusset plate
    /// </summary>
    [DataContract]
    [ConParamInterfaces("SyneLin.Connections.Data.IConnectionPartData")]
    public class GussetPlateData : PlateDataBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GussetPlateData"/> class.
        /// </summary>
        public GussetPlateData()
        {
            // The default plate is 150 by 150 mm, matching the GussetData defaults.
            Width = 0.150;
            Height = 0.150;
            ShapeCode = PlateShapeCode.Rectangular;
            Placement = PositionCode.Center;
            // Web welds default to off, while cutting the gusset plate defaults to on.
            AreWeldedWebs = false;
            // CutGussetPlate is described as adjusting the gusset plate, so it is the gusset
            // counterpart of AdjustWebs.
            CutGussetPlate = true;
            // Only the weld is created eagerly; all the paths start null.
            Weld = new WeldData();
        }

        /// <summary>
        /// Gets or sets the width of plate
        /// </summary>
        [DataMember]
        public double Width { get; set; }

        /// <summary>
        /// Gets or sets the height of plate
        /// </summary>
        [DataMember]
        public double Height { get; set; }

        /// <summary>
        /// Gets or sets the plate shape
        /// </summary>
        [DataMember]
        public PlateShapeCode ShapeCode { get; set; }

        /// <summary>
        /// Gets or sets the plate shape parameter 1
        /// </summary>
        [DataMember]
        public double ShapeParam1 { get; set; }

        /// <summary>
        /// Gets or sets the plate shape parameter 2
        /// </summary>
        [DataMember]
        public double ShapeParam2 { get; set; }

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
        /// Gets or sets the webs which are connected to plate
        /// </summary>
        [DataMember]
        [ConnectionItem("System.Collections.Generic.IEnumerable<SyneLin.Connections.Model.IConnectedBeam>")]
        public string ConnectedWebsPath { get; set; }

        /// <summary>
        /// Gets or sets the web cut offset
        /// </summary>
        [DataMember]
        public double WebCutOffset { get; set; }

        /// <summary>
        /// Gets or sets the position of gusset plate along a flange
        /// </summary>
        [DataMember]
        public PositionCode Placement { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to adjust the webs
        /// </summary>
        [DataMember]
        public bool AdjustWebs { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to adjust the gusset
        /// </summary>
        [DataMember]
        public bool CutGussetPlate { get; set; }

        /// <summary>
        /// Gets or sets the shift by in Y-axis
        /// </summary>
        [DataMember]
        public double GussetShift { get; set; }

        /// <summary>
        /// Gets or sets the plate weld properties
        /// </summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData Weld { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the web weld will be placed on the same side as the plate weld
        /// </summary>
        [DataMember]
        public bool AreWeldedWebs { get; set; }
    }
}
