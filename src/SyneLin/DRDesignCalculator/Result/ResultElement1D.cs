using System;
using AnalysisModel;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Results of a 1D finite element for one result case.</summary>
	[Serializable]
	public class ResultElement1D : ResultElement1DBase
	{
		public ResultElement1D(IFemElement1D element, int id)
			: base(element, id)
		{
		}

		public static ResultElement1D Create(IFemElement1D element, int id)
		{
			return new ResultElement1D(element, id);
		}
	}
}
