using System.Collections.Generic;
using System.Windows;
using CI.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Parameters;
using AnchorType = SyneLin.Connections.Data.AnchorType;

namespace SyneLin.Connections.Param
{
    /// <summary>Parameters of an anchor grid.</summary>
    public class AnchoringParam : ConnectionParamBase, IAnchoring
    {
        public int OperationId { get; set; }

        public bool Imported { get; set; }

        public string Name { get; set; }

        public bool IsActive { get; set; }

        public string AnchorName { get; set; }

        public double AnchorLength { get; set; }

        public AnchorType AnchorTypeData { get; set; }

        public double AnchorTypeDataSize { get; set; }

        public IEnumerable<double> HorizontalGridLinesTop { get; set; }

        public IEnumerable<double> HorizontalGridLinesBottom { get; set; }

        public IEnumerable<double> VerticalGridLinesRight { get; set; }

        public IEnumerable<double> VerticalGridLinesLeft { get; set; }

        public IEnumerable<double> CircularLayerRadius { get; set; }

        public IEnumerable<int> NumberOfAnchorsCL { get; set; }

        public PlateSizeMethodTypes PositionType { get; set; }

        public string Rows { get; set; }

        public string Cols { get; set; }

        public string Angles { get; set; }

        public PositionCode ReferencePointPosition { get; set; }

        public string CustomReferencePoint { get; set; }

        public PositionCode CustomReferencePointPosition { get; set; }

        public double CustomLcsAngle { get; set; }

        public ConnectorGridType GridType { get; set; }

        public AnchoringEditorData2 EditorData { get; set; }

        public bool ShearPlaneThread { get; set; }

        public BoltShearType ApplyBoltShearType { get; set; }

        /// <summary>Properties of the connector named by the parameters, as resolved from the library by whoever set them.</summary>
        public IConnectorProperties ConnectorProperties { get; set; }

        public IConnectorProperties GetConnectorProperties() => ConnectorProperties;
    }
}
