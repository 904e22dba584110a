using System;

namespace CI.Mathematics
{
	/// <summary>Rounding of design values to a multiple of a precision.</summary>
	public static class Rounding
	{
		/// <summary>Rounds <paramref name="value"/> to a multiple of <paramref name="precision"/>: "up", "down", or to the nearest multiple otherwise.</summary>
		public static double Mround2(double value, double precision, string upDown = "")
		{
			if (precision == 0)
			{
				return value;
			}

			double ratio = value / precision;
			// a ratio a hair off a whole number is that number (binary fractions of decimal precisions)
			double nearest = System.Math.Round(ratio);
			if (System.Math.Abs(ratio - nearest) < 1e-9)
			{
				ratio = nearest;
			}

			switch (upDown)
			{
				case "up":
					return System.Math.Ceiling(ratio) * precision;
				case "down":
					return System.Math.Floor(ratio) * precision;
				default:
					return System.Math.Round(ratio, MidpointRounding.AwayFromZero) * precision;
			}
		}

		public static bool IsOdd(int value)
		{
			return value % 2 != 0;
		}
	}
}
