using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored anchoring (anchor grid) of a connection operation; the data behind <see cref="IAnchoring"/>.</summary>
    [DataContract]
    public class AnchoringData
    {
        [DataMember]
        public string AnchorName { get; set; }

        [DataMember]
        public double AnchorLength { get; set; }

        [DataMember]
        public AnchorType AnchorTypeData { get; set; }

        [DataMember]
        public double AnchorTypeDataSize { get; set; }

        [DataMember]
        public List<double> HorizontalGridLinesTop { get; set; }

        [DataMember]
        public List<double> HorizontalGridLinesBottom { get; set; }

        [DataMember]
        public List<double> VerticalGridLinesRight { get; set; }

        [DataMember]
        public List<double> VerticalGridLinesLeft { get; set; }

        [DataMember]
        public List<double> CircularLayerRadius { get; set; }

        [DataMember]
        public List<int> NumberOfAnchorsCL { get; set; }

        [DataMember]
        public PlateSizeMethodTypes PositionType { get; set; }

        [DataMember]
        public string Rows { get; set; }

        [DataMember]
        public string Cols { get; set; }

        [DataMember]
        public string Angles { get; set; }

        [DataMember]
        public PositionCode ReferencePointPosition { get; set; }

        [DataMember]
        public string CustomReferencePoint { get; set; }

        [DataMember]
        public PositionCode CustomReferencePointPosition { get; set; }

        [DataMember]
        public double CustomLcsAngle { get; set; }

        [DataMember]
        public ConnectorGridType GridType { get; set; }

        [DataMember]
        public bool ShearPlaneThread { get; set; }

        [DataMember]
        public BoltShearType ApplyBoltShearType { get; set; }
    }
}
