using System.Collections.Generic;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>The values of a tendon's 1D element read at one of its extreme values.</summary>
	public class Element1DTendonValues : Element1DValues
	{
		public Element1DTendonValues(MinMaxTendonValue1D minMaxValue, IDictionary<Element1DValue, double> values)
			: base(minMaxValue, values)
		{
		}
	}
}
