using System.Runtime.Serialization;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.Connections.Data
{
    /// <summary>Stored bolt (fastener) grid of a connection operation; the data behind <see cref="IFastening"/>.</summary>
    [DataContract]
    public class FasteningData
    {
        [DataMember]
        public string FastenerName { get; set; }

        [DataMember]
        public bool ShearPlaneThread { get; set; }

        [DataMember]
        public bool IsCustomLcs { get; set; }

        [DataMember]
        public double CustomLcsAngle { get; set; }

        [DataMember]
        public NumberGroups Rows { get; set; }

        [DataMember]
        public NumberGroups RowsNegative { get; set; }

        [DataMember]
        public NumberGroups Cols { get; set; }

        [DataMember]
        public NumberGroups ColsNegative { get; set; }

        [DataMember]
        public PositionRelatedTo RowsPosition { get; set; }

        [DataMember]
        public PositionRelatedTo ColsPosition { get; set; }

        [DataMember]
        public ConnectorGridType RowsGridType { get; set; }

        [DataMember]
        public ConnectorGridType ColsGridType { get; set; }

        [DataMember]
        public BoltShearType BoltInteraction { get; set; }

        [DataMember]
        public double AnchorLength { get; set; }

        [DataMember]
        public AnchorType AnchorTypeData { get; set; }

        [DataMember]
        public double AnchorTypeDataSize { get; set; }

        [DataMember]
        public bool IsAnchorOnMember { get; set; }

        [DataMember]
        public AnchoringEditorData2 EditorData { get; set; }
    }
}
