using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// An edge of a plate that supports a member: where along the member it lies, how the member end
	/// is held there and the edge line itself.
	/// </summary>
	public class SupportedEdge
	{
		/// <summary>Relative position along the member (0 begin, 1 end).</summary>
		public double Position { get; set; }

		public BeamSegmentEndFlags Flags { get; set; }

		/// <summary>Side of the member the edge lies on (0 or 1).</summary>
		public double Side { get; set; }

		/// <summary>The plate whose edge supports the member.</summary>
		public IPlate Plate { get; set; }

		public ISegment3D LineSegment { get; set; }

		public ISegment3D LocationLine { get; set; }

		public Point3D WeldPoint { get; set; }
	}
}
