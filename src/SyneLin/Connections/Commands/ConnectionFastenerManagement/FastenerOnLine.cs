using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	/// <summary>
	/// Position of one fastener in plane created by all fasteners
	/// </summary>
	public class FastenerOnLine
	{
		public double Distance { get; set; }
		public IPoint3D Point { get; set; }
		public int LowerPointRef { get; set; }
		public int UpperPointRef { get; set; }
		public bool IsBoltRow { get; set; }
		public IPolyLine2D DistanceProfile { get; set; }
		public IPriceableFastener Fastener { get; set; }
	}
}
