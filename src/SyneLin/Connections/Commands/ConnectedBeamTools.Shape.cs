using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
	public static partial class ConnectedBeamTools
	{
		/// <summary>Whether the beam's reference line has a segment that is not straight (an arc).</summary>
		public static bool IsCurved(IConnectedBeam beam)
		{
			return beam.ReferenceLine != null && beam.ReferenceLine.Segments.Any(s => !(s is ILineSegment3D));
		}

		/// <summary>
		/// Whether the beam ends in the connection: its connection point is nearer to the end of its
		/// reference line than to the start (positions on such a beam are measured from the end).
		/// </summary>
		public static bool IsEnding(IConnectedBeam beam)
		{
			IPolyLine3D line = beam.ReferenceLine;
			System.Windows.Media.Media3D.Point3D connectionPoint = beam.ConnectionPoint.ToMediaPoint();
			double toStart = (line[0].StartPoint.ToMediaPoint() - connectionPoint).Length;
			double toEnd = (line[line.Count - 1].EndPoint.ToMediaPoint() - connectionPoint).Length;
			return toEnd < toStart;
		}
	}
}
