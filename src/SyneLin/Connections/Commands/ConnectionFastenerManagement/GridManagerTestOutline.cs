/*
 * Wraps a single 2D region in its actual position.
 */
using CI.Geometry2D;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	public class GridManagerTestOutline
	{
		public IRegion2D RegionInActualPosition { get; set; }
	}
}
