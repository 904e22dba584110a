namespace CI.ApplicationSettings.Cost
{
	/// <summary>One row of the cost settings: a title, its unit cost and a number parsed from it.</summary>
	public class CostItem
	{
		public string Title { get; set; }

		public double Value { get; set; }

		public double MetaData { get; set; }
	}
}
