using System;
using System.Collections.Generic;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	internal partial class ResultMinMaxValuesElement1D
	{
		/// <summary>
		/// Limits of a reinforcement for the min-max search: the overall minimum and maximum and the
		/// minimum and maximum per element result.
		/// </summary>
		internal class ValueSelector
		{
			public double MinValue { get; set; }

			public double MaxValue { get; set; }

			public IDictionary<ResultElement1DBase, Tuple<double, double>> Details { get; set; }
		}

		/// <summary>
		/// One kind of value to search the extremes of in the solver data of the bars: what it is,
		/// the tolerance to compare with, and how to read it from a data item.
		/// </summary>
		internal class DefDirMinMax
		{
			public Element1DValue Definition { get; set; }

			public double LoadEffect { get; set; }

			public Func<DataElement1D, ValueSelector, float> ValueGetter { get; set; }
		}
	}
}
