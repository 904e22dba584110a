using CI;

namespace GALVENO.StructModel.Operations
{
	/// <summary>
	/// Comparisons of doubles within a precision, as the model operations call them.
	/// </summary>
	public static class ValueHelper
	{
		public static bool IsZero(double value, double precision)
		{
			return value.IsZero(precision);
		}

		public static bool IsGreaterOrEqual(double a, double b, double precision)
		{
			return a.IsGreaterOrEqual(b, precision);
		}

		/// <summary>a and b are equal within the default precision.</summary>
		public static bool HasSameValue(double a, double b)
		{
			return a.IsEqual(b);
		}
	}
}
