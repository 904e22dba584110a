/*
 * Groups 3D segments by integer key for plates and for main plates, with a column index and a
 * distance value.
 */
using CI.Geometry3D;
using System.Collections.Generic;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	public class GridManagerColSegments
	{
		public GridManagerColSegments()
		{
			// Only the main-plate dictionary is created here, so PlateSegments stays null until a
			// caller assigns it.
			MainPlateSegments = new Dictionary<int, List<ISegment3D>>();
		}

		public double NewDist { get; set; }
		public int Col { get; set; }
		public Dictionary<int, List<ISegment3D>> PlateSegments { get; set; }
		public Dictionary<int, List<ISegment3D>> MainPlateSegments { get; set; }
	}
}
