/*
 * Records whether inclination applies in both directions and its position relative to the plate.
 */
using CI.Geometry3D;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	public class InclinationInformation
	{
		public bool IsInclinedBothDirs { get; set; }
		public PointRelatedToPlate InclinationPosition { get; set; }
	}
}
