using System;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Extreme value of one kind of result on a reinforcement.</summary>
	[Serializable]
	public class MinMaxValue1D : MinMaxValue1DBase
	{
		private readonly Element1DValue valueType;

		public MinMaxValue1D(IReinforcement reinforcement, MinMax minmax, double position, double value, double tolerance, Element1DValue valueType, int femElementId, int sectionIndex, int increment)
			: base(reinforcement, minmax, position, value, tolerance, femElementId, sectionIndex, increment)
		{
			this.valueType = valueType;
		}

		public MinMaxValue1D(MinMaxValue1D obj)
			: base(obj)
		{
			valueType = obj.valueType;
		}

		public IReinforcement Reinforcement => Member as IReinforcement;

		public int ReinforcementID => Reinforcement.ID;

		public Element1DValue ValueType => valueType;

		/// <summary>A copy with the opposite sign of the value.</summary>
		public MinMaxValue1D Negative()
		{
			MinMaxValue1D copy = new MinMaxValue1D(this);
			copy.Negate();
			return copy;
		}
	}
}
