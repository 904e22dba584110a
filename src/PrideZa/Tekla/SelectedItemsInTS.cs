namespace PrideZa.Tekla
{
	using System.Collections.Generic;
	using global::Tekla.Structures.Geometry3d;
	using global::Tekla.Structures.Model;

	/// <summary>
	/// The Tekla items picked for one connection: the connection point, its members and the other
	/// parts, with the design code it is checked by.
	/// </summary>
	public class SelectedItemsInTS
	{
		public int Index { get; set; }

		public Point ConnectionPoint { get; set; }

		public List<Beam> Beams { get; set; } = new List<Beam>();

		public List<Part> Bolts { get; set; } = new List<Part>();

		public int DesignCode { get; set; }
	}
}
