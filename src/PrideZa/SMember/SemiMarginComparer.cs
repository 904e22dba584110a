using System;
using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>
	/// Orders doubles, taking two values that differ by no more than the margin as equal, so a
	/// sorted set keeps one station of values that lie within the margin of each other.
	/// </summary>
	public class SemiMarginComparer : IComparer<double>
	{
		private readonly double margin;

		public SemiMarginComparer(double margin)
		{
			this.margin = margin;
		}

		public int Compare(double x, double y)
		{
			if (Math.Abs(x - y) <= margin)
			{
				return 0;
			}

			return x.CompareTo(y);
		}
	}
}
