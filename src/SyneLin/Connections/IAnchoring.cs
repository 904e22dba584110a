/*
 * Read-only layout data for anchors or bolts: the operation header, anchor type and size, grid or
 * circular positions, reference point options and shear settings. Connector details come from the
 * GetConnectorProperties method rather than from a property.
 */
using SyneLin.OpenModel.Parameters;
using AnchorType = SyneLin.Connections.Data.AnchorType;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace SyneLin.Connections
{
	public interface IAnchoring
	{
		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		string AnchorName { get; }

		double AnchorLength { get; }

		AnchorType AnchorTypeData { get; }

		double AnchorTypeDataSize { get; }

		/// <summary>
		/// Grid positions are IEnumerable&lt;double&gt;, so a caller that walks them several times
		/// may cause the source to be evaluated again each time.
		/// </summary>
		IEnumerable<double> HorizontalGridLinesTop { get; }

		IEnumerable<double> HorizontalGridLinesBottom { get; }

		IEnumerable<double> VerticalGridLinesRight { get; }

		IEnumerable<double> VerticalGridLinesLeft { get; }

		IEnumerable<double> CircularLayerRadius { get; }

		IEnumerable<int> NumberOfAnchorsCL { get; }

		PlateSizeMethodTypes PositionType { get; }

		/// <summary>
		/// Rows, Cols and Angles are plain strings, so their format is set by whoever writes and
		/// parses them, not by this interface.
		/// </summary>
		string Rows { get; }

		string Cols { get; }

		string Angles { get; }

		PositionCode ReferencePointPosition { get; }

		string CustomReferencePoint { get; }

		PositionCode CustomReferencePointPosition { get; }

		double CustomLcsAngle { get; }

		OpenModel.Parameters.ConnectorGridType GridType { get; }

		AnchoringEditorData2 EditorData { get; }

		bool ShearPlaneThread { get; }

		BoltShearType ApplyBoltShearType { get; }

		IConnectorProperties GetConnectorProperties();
	}
}
