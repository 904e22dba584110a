/*
 * Carries a 2D region in its actual position, the list of connected plates and a 3D outline
 * polyline.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Geometry3D;
using System.Collections.Generic;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	public class GridManagerResult
	{
		public IRegion2D RegionInActualPosition { get; set; }
		public List<IPlate> ConnectedPlates { get; set; }

		public IPolyLine3D Outline { get; set; }
	}
}
