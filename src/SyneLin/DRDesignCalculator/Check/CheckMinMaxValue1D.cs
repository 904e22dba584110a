using System;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignCalculator.Check
{
	/// <summary>Extreme value of a check on a 1D member (reinforcement bar or tendon).</summary>
	[Serializable]
	public class CheckMinMaxValue1D : MinMaxValue1DBase
	{
		public CheckMinMaxValue1D(object member, MinMax minmax, double position, double value, double tolerance, int femElementId, int sectionIndex, int increment)
			: base(member, minmax, position, value, tolerance, femElementId, sectionIndex, increment)
		{
		}

		/// <summary>Marks which extreme the value stands for in the overview.</summary>
		public void AddToOverview(MinMax minmax)
		{
			OriginalMinMax = minmax;
		}
	}
}
