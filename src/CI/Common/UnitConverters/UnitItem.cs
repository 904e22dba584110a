using System;

namespace CI.Common.UnitConverters
{
	/// <summary>
	/// One display unit: its sign, the factor from the SI value to it and the decimals shown.
	/// </summary>
	public class UnitItem
	{
		public UnitItem(string sign, double factor, int decimals)
		{
			Sign = sign;
			Factor = factor;
			Decimals = decimals;
		}

		public string Sign { get; }

		public double Factor { get; }

		public int Decimals { get; }

		/// <summary>The SI value in this unit.</summary>
		public double Convert(double value) => value * Factor;

		/// <summary>A value in this unit back to SI.</summary>
		public double ConvertBack(double value) => value / Factor;
	}
}
