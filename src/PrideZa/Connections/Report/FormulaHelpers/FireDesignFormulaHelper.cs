/*
 * Converts resistances between ordinary and fire design using an adapting factor.
 */
namespace PrideZa.Connections.Report.FormulaHelpers
{
	/// <summary>
	/// Helper class for fire design formulas.
	/// </summary>
	internal static class FireDesignFormulaHelper
	{
        internal static double GetResistanceForEPS(double resistance, double fireAdaptingFactor)
		{
			// The test is negated, so NaN also returns the resistance unchanged. For example, 100
			// with factor 0.5 gives 200.
			if (!(fireAdaptingFactor <= 1.0))
			{
				return resistance;
			}

			return resistance / fireAdaptingFactor;
		}

		internal static double GetResistanceForFire(double resistance, double fireAdaptingFactor)
		{
			if (fireAdaptingFactor <= 1.0)
			{
				return resistance;
			}

			return resistance * fireAdaptingFactor;
		}

		/// <summary>
		/// For example, kθ 0.6 with γM 1.0 and γM,fi 1.0 gives 0.6.
		/// </summary>
		internal static double GetAdaptingFactorForFire(double factorKTheta, double gammaM, double gammaMfi)
		{
			return factorKTheta * gammaM / gammaMfi;
		}
	}
}
