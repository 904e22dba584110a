using SyneLin.WsLibCssService;

namespace SyneLin.DRDesignPresenter.Graph
{
	/// <summary>The result at a point for the current load increment.</summary>
	public class ResultTooltipData : ResultBaseData
	{
		public ResultTooltipData(CodeType designCode) : base(designCode)
		{
		}

		public ChartDataValue Value { get; set; }
	}
}
