using System.Collections.Generic;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// The items the joint sorter groups into joints.
	/// </summary>
	public class SorterData
	{
		public List<Member> Members { get; set; } = new List<Member>();

		public List<Plate> Plates { get; set; } = new List<Plate>();

		public List<Weld> Welds { get; set; } = new List<Weld>();

		public List<FastenerGrid> FastenerGrids { get; set; } = new List<FastenerGrid>();

		public void AddMembers(IEnumerable<Member> members) => Members.AddRange(members);

		public void AddPlates(IEnumerable<Plate> plates) => Plates.AddRange(plates);

		public void AddWelds(IEnumerable<Weld> welds) => Welds.AddRange(welds);

		public void AddFastenerGrids(IEnumerable<FastenerGrid> grids) => FastenerGrids.AddRange(grids);
	}
}
