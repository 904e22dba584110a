using CI.Geometry2D;
using System.Windows;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	public class OriginBB
	{
		public OriginBB(Point tl, Point tr, Point bl, Point br)
		{
			TLP = tl;
			TRP = tr;
			BLP = bl;
			BRP = br;
		}

		/// <summary>
		/// Top left point
		/// </summary>
		public Point TLP { get; }
		/// <summary>
		/// Top right point
		/// </summary>
		public Point TRP { get; }
		/// <summary>
		/// Bottom left point
		/// </summary>
		public Point BLP { get; }
		/// <summary>
		/// Bottom right point
		/// </summary>
		public Point BRP { get; }
	}
}
