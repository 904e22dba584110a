using SyneLin.DRDesign;

namespace SyneLin.DRDesignPresenter.Graph
{
	/// <summary>One result value of a load increment: its subcase, its load coefficient and the value.</summary>
	public class ChartDataValue
	{
		public SubCaseType SubCaseType { get; set; }

		public double Coefficient { get; set; }

		public double Value { get; set; }
	}
}
