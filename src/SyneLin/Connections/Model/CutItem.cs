using System.Collections.Generic;
using CI.Geometry2D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// Plates to be cut by one cutting outline.
	/// </summary>
	public class CutItem
	{
		public IList<IPlate> Plates { get; set; }

		/// <summary>
		/// Closed cutting outline in the beam's cross-section plane.
		/// </summary>
		public IPolyLine2D Cutter { get; set; }
	}
}
