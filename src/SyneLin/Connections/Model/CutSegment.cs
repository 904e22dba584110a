using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// Cut edges of one plate, in global coordinates.
	/// </summary>
	public class CutSegment
	{
		public IPlate Plate { get; set; }

		/// <summary>
		/// The plate whose cut edges these are, to be welded along them; the same plate as Plate.
		/// </summary>
		public IPlate WeldedPlate => Plate;

		public IList<IPolyLine3D> PolyLines { get; set; } = new List<IPolyLine3D>();

		/// <summary>
		/// The cut edges, the same list as PolyLines.
		/// </summary>
		public IList<IPolyLine3D> Components => PolyLines;
	}
}
