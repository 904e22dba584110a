using System.Collections.Generic;

namespace CI.ApplicationSettings.Cost
{
	/// <summary>Cost rows under a header (e.g. the rows of one bolt grade).</summary>
	public class CostItemsGroup
	{
		public string HeaderItem { get; set; }

		public IList<CostItem> CostItems { get; set; } = new List<CostItem>();
	}
}
