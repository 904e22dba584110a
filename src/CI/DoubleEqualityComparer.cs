using System.Collections.Generic;

namespace CI
{
	/// <summary>
	/// Compares doubles within a tolerance, for hash sets and dictionaries keyed by double.
	/// </summary>
	public class DoubleEqualityComparer : IEqualityComparer<double>
	{
		public DoubleEqualityComparer() : this(Extension.EPS)
		{
		}

		public DoubleEqualityComparer(double tolerance)
		{
			Tolerance = tolerance;
		}

		public double Tolerance { get; set; }

		public bool Equals(double x, double y) => System.Math.Abs(x - y) <= Tolerance;

		/// <summary>
		/// One hash for every value: values within the tolerance must share a hash, and no rounding
		/// of the value keeps that for values on either side of a rounding step.
		/// </summary>
		public int GetHashCode(double value) => 0;
	}
}
