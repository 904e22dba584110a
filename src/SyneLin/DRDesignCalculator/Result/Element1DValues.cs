using System;
using System.Collections.Generic;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>The result values of a 1D member at the point of one of its extreme values, by kind.</summary>
	[Serializable]
	public class Element1DValues
	{
		public Element1DValues(MinMaxValue1DBase minMaxValue, IDictionary<Element1DValue, double> values)
		{
			MinMaxValue = minMaxValue;
			Values = values;
		}

		/// <summary>The extreme value the values were read at.</summary>
		public MinMaxValue1DBase MinMaxValue { get; }

		public IDictionary<Element1DValue, double> Values { get; }
	}
}
