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
    /// <summary>Parameters of a bolt (fastener) grid.</summary>
    public class FasteningParam : ConnectionParamBase, IFastening
    {
        public int OperationId { get; set; }

        public bool Imported { get; set; }

        public string Name { get; set; }

        public bool IsActive { get; set; }

        public CoordinateSystemMethod CoordinateSystem { get; set; }

        public string FastenerName { get; set; }

        public bool ShearPlaneThread { get; set; }

        public AnchoringEditorData2 EditorData { get; set; }

        public bool IsCustomLcs { get; set; }

        public Point CustomLcsPoint { get; set; }

        public double CustomLcsAngle { get; set; }

        public List<Point> Positions { get; set; }

        public NumberGroups Rows { get; set; }

        public NumberGroups RowsNegative { get; set; }

        public NumberGroups Cols { get; set; }

        public NumberGroups ColsNegative { get; set; }

        public Symmetry RowsSymmetry { get; set; }

        public Symmetry ColsSymmetry { get; set; }

        public PositionRelatedTo RowsPosition { get; set; }

        public PositionRelatedTo ColsPosition { get; set; }

        public ConnectorGridType RowsGridType { get; set; }

        public ConnectorGridType ColsGridType { get; set; }

        public PolarInputType PolarInput { get; set; }

        public Integers Counts { get; set; }

        public double Angle { get; set; }

        public NumberGroups Radii { get; set; }

        public NumberGroups Angles { get; set; }

        public PositionRelatedTo PolarPosition { get; set; }

        public BoltShearType BoltInteraction { get; set; }

        public double AnchorLength { get; set; }

        public AnchorType AnchorTypeData { get; set; }

        public double AnchorTypeDataSize { get; set; }

        public double BoltStartOffest { get; set; }

        public double BoltEndOffset { get; set; }

        public IList<double> TransverseEdgeDistance { get; set; }

        public IList<double> LongitudinalEdgeDistance { get; set; }

        public UniqueType UniqueType { get; set; }

        public bool IsAnchorOnMember { get; set; }

        /// <summary>Properties of the connector named by the parameters, as resolved from the library by whoever set them.</summary>
        public IConnectorProperties ConnectorProperties { get; set; }

        public IConnectorProperties GetConnectorProperties() => ConnectorProperties;
    }
}
