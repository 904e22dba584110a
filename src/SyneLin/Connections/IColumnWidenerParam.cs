/*
 * Read-only parameters for a column widener plate: thickness, material and shape, size and offset,
 * the column and attached plate, a shape code with two numeric parameters, and a weld.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace SyneLin.Connections
{
	public interface IColumnWidenerParam
	{
		double Thickness { get; }

		string PlateMaterialName { get; }

		IList<PlateEditorData> ShapeData { get; }

		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		double Width { get; }

		double Height { get; }

		double Offset { get; }

		IConnectedBeam Column { get; }

		IConnectionPart ConnectedPlate { get; }

		PositionCode PositionCode { get; }

		PlateShapeCode WidenerShapeCode { get; }

		/// <summary>
		/// An int rather than an enum, so the type does not limit which values are accepted.
		/// </summary>
		int SegmentPartCode { get; }

		double ShapeParam1 { get; }

		double ShapeParam2 { get; }

		IWeldDataParam Weld { get; }
	}
}
