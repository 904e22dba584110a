using System;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Extreme result value on a 1D member (reinforcement or tendon): which extreme it is, where
	/// along the member it lies and the finite element, section and increment it comes from.
	/// </summary>
	[Serializable]
	public class MinMaxValue1DBase
	{
		private readonly object member;
		private MinMax minMax;
		private readonly double position;
		private double value;
		private readonly double tolerance;
		private readonly int femElementId;
		private readonly int sectionIndex;
		private readonly int increment;

		public MinMaxValue1DBase(object member, MinMax minmax, double position, double value, double tolerance, int femElementId, int sectionIndex, int increment)
		{
			this.member = member;
			minMax = minmax;
			this.position = position;
			this.value = value;
			this.tolerance = tolerance;
			this.femElementId = femElementId;
			this.sectionIndex = sectionIndex;
			this.increment = increment;
		}

		public MinMaxValue1DBase(MinMaxValue1DBase obj)
			: this(obj.member, obj.minMax, obj.position, obj.value, obj.tolerance, obj.femElementId, obj.sectionIndex, obj.increment)
		{
		}

		/// <summary>The reinforcement or tendon the value belongs to.</summary>
		protected object Member => member;

		/// <summary>Which extreme the value is.</summary>
		public MinMax OriginalMinMax
		{
			get { return minMax; }
			set { minMax = value; }
		}

		public void SetValue(MinMax minmax)
		{
			minMax = minmax;
		}

		public void SetDirection(MinMax minmax)
		{
			minMax = minmax;
		}

		/// <summary>Distance of the value's point from the begin of the member.</summary>
		public double Position => position;

		public double Coordinate => position;

		public double Value => value;

		public double ResultValue => value;

		/// <summary>Tolerance to compare the value with others of its kind.</summary>
		public double Tolerance => tolerance;

		/// <summary>Id of the finite element the value was found on.</summary>
		public int ElementId => femElementId;

		public int ReinforcementResultIndex => femElementId;

		public int MemberIndex => femElementId;

		/// <summary>Index of the section (result position) on the finite element.</summary>
		public int PositionIndex => sectionIndex;

		public int LoadIndex => sectionIndex;

		public int Increment => increment;

		/// <summary>Turns the sign of the value.</summary>
		protected void Negate()
		{
			value = -value;
		}
	}
}
