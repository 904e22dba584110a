/*
 * Implements IPriceableFastener as a plain property bag: a 3D point, top and bottom 2D segments
 * each with its point-to-line classification, and row and column references that the interface
 * does not expose; the debugger shows the point's X and Y.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;
using System.Diagnostics;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	[DebuggerDisplay("X={Point3D.X}, Y={Point3D.Y}")]
	public class PriceableFastener : IPriceableFastener
	{
		public IPoint3D Point3D { get; set; }

		public ISegment2D BottomSegment { get; set; }

		public PointRelatedToLine BottomSegmentClassification { get; set; }



		public ISegment2D TopSegment { get; set; }

		public PointRelatedToLine TopSegmentClassification { get; set; }
		public int RowRef { get; set; }
		public int ColRef { get; set; }
	}
}
