namespace SyneLin.Connections.Data
{
    using System.Runtime.Serialization;
    using CI.Common;

    using SyneLin.Connections.Data.Annotations;
    using SyneLin.Connections.Model;

    /// <summary>
    /// The general weld data.
    /// </summary>
    [DataContract]
    [ConParamInterfaces("SyneLin.Connections.Data.IConnectionPartData")]
    public class GeneralWeldData : ConnectionCmdData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralWeldData"/> class.
        /// </summary>
        public GeneralWeldData()
        {
            // A new weld defaults to joining an edge to a surface.
            WeldPlacement = GeneralWeldPlacement.EdgeToSurface;
            // The edge index list starts empty rather than null, so callers can add indexes
            // straight away.
            WeldedEdgeIndexes = new Integers();
            Weld = new WeldData();
        }

        /// <summary>
        /// Gets or sets the weldPlacement.
        /// </summary>
        [DataMember]
        public GeneralWeldPlacement WeldPlacement { get; set; }

        /// <summary>
        /// Gets or sets the weldedMemberEdgePath.
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectedBeam")]
        public string WeldedMemberEdgePath { get; set; }

        /// <summary>
        /// Gets or sets the weldedPlateEdgePath.
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IPlate")]
        public string WeldedPlateEdgePath { get; set; }

        /// <summary>
        /// Gets or sets the weldedEdgeInx.
        /// </summary>
        [DataMember]
        public int WeldedEdgeInx { get; set; }

        /// <summary>
        /// Gets or sets the weldedEdgeIndexes.
        /// </summary>
        [DataMember]
        public Integers WeldedEdgeIndexes { get; set; }

        /// <summary>
        /// Gets or sets the weldedMemberSurfacePath.
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IConnectedBeam")]
        public string WeldedMemberSurfacePath { get; set; }

        /// <summary>
        /// Gets or sets the weldedPlateSurfacePath.
        /// </summary>
        [DataMember]
        [ConnectionItem("SyneLin.Connections.Model.IPlate")]
        public string WeldedPlateSurfacePath { get; set; }

        /// <summary>
        /// Gets or sets the surfaceEdgeInx.
        /// </summary>
        [DataMember]
        public int SurfaceEdgeInx { get; set; }

        /// <summary>
        /// Gets or sets the weld.
        /// </summary>
        [DataMember]
        [AggregatedPropWrpAttribute("IWeldDataParam, WeldDataWrp, WeldDataParam")]
        public WeldData Weld { get; set; }
    }
}
