using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	/// <summary>
	/// Fastener created by grid manager, fastener position in space and priority defining for blt pricing
	/// </summary>
	public interface IPriceableFastener
	{
		IPoint3D Point3D { get; set; }

		ISegment2D BottomSegment { get; set; }

		PointRelatedToLine BottomSegmentClassification { get; set; }

		/// <summary>
		/// Classification tells which side of TopSegment the fastener lies on.
		/// </summary>
		ISegment2D TopSegment { get; set; }

		PointRelatedToLine TopSegmentClassification { get; set; }
	}
}
