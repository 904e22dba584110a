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
	}
}
