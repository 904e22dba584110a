using System;
using System.Windows;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Extreme value of one kind of result on a 2D member part.</summary>
	[Serializable]
	public class MinMaxValue2D : MinMaxValue2DBase
	{
		public MinMaxValue2D(MemberPart2D part, MinMax minmax, Point point, double value, double tolerance, int femElementId, int nodeId, bool isNode, int index)
			: base(part, minmax, point, value, tolerance, femElementId, nodeId, isNode, index)
		{
		}

		/// <summary>The value when it is a minimum, else positive infinity.</summary>
		public double MinValue => MinMax == MinMax.Max ? double.PositiveInfinity : Value;

		/// <summary>The value when it is a maximum, else negative infinity.</summary>
		public double MaxValue => MinMax == MinMax.Min ? double.NegativeInfinity : Value;
	}
}
