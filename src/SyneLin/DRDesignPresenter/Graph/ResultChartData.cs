using System.Collections.Generic;
using SyneLin.WsLibCssService;

namespace SyneLin.DRDesignPresenter.Graph
{
	/// <summary>The result at a point over all load increments, one value each, in load order.</summary>
	public class ResultChartData : ResultBaseData
	{
		public ResultChartData(CodeType designCode) : base(designCode)
		{
		}

		public List<ChartDataValue> Values { get; set; }

		/// <summary>The position in Values of the increment shown in the scene.</summary>
		public int SelectedIndex { get; set; }
	}
}
