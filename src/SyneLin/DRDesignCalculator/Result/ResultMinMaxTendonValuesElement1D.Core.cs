using System.Collections.Generic;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Core of the tendon min-max search: the result it reads, the increment and the extremes found, by kind.</summary>
	internal partial class ResultMinMaxTendonValuesElement1D
	{
		private readonly DRDResult drdResult;

		private readonly int increment;

		private readonly IDictionary<Element1DValue, IDictionary<int, IList<MinMaxTendonValue1D>>> elementValues = new Dictionary<Element1DValue, IDictionary<int, IList<MinMaxTendonValue1D>>>();

		public ResultMinMaxTendonValuesElement1D(DRDResult drdResult, int increment)
		{
			this.drdResult = drdResult;
			this.increment = increment;
		}
	}
}
