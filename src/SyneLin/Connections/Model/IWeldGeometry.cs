using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// Lines of a weld: its center lines on the two welded parts, its thickness and the edges it
	/// meets on the beam faces.
	/// </summary>
	public interface IWeldGeometry
	{
		IPolyLine3D CenterLine1 { get; set; }

		IPolyLine3D CenterLine2 { get; set; }

		double Thickness { get; set; }

		IPolyLine3D BeamUpperEdge { get; set; }

		IPolyLine3D BeamLowerEdge { get; set; }
	}
}
