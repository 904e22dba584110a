namespace PrideZa.BIM.Common
{
	/// <summary>
	/// Search factors of the joint sorter: an item belongs to a joint when its distance from the joint is at most
	/// the factor times the sum of the item size and the joint size.
	/// </summary>
	public class SorterSettings
	{
		public double MemberSearchFactor { get; set; } = 1.6;

		public double PlateSearchFactor { get; set; } = 1.6;

		public double WeldSearchFactor { get; set; } = 1.7;

		public double FastenerSearchFactor { get; set; } = 1.7;
	}
}
