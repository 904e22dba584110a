using System;
using System.Windows;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>One principal component of a 2D tensor at a point: its direction and its value.</summary>
	[Serializable]
	public class TenzorData
	{
		public TenzorData(Vector direction, double value)
		{
			Direction = direction;
			Value = value;
		}

		public Vector Direction { get; set; }

		public double Value { get; set; }
	}
}
