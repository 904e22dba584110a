using System.Collections.Generic;

namespace SyneLin.OpenModel.Result
{
	/// <summary>
	/// Finite elements of one plate (or weld) of a result mesh.
	/// </summary>
	public class PlateElements
	{
		public PlateElements(int capacity)
		{
			Elements = new List<FemElement>(capacity);
		}

		public int PlateUID { get; set; }

		public StructuralPlateType PlateType { get; set; }

		public List<FemElement> Elements { get; set; }
	}
}
