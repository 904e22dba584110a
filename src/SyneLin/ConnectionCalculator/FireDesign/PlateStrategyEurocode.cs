using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.ConnectionCalculator.FireDesign
{
	/// <summary>
	/// Plate steel in fire to EN 1993-1-2: the reduction factor k_y,theta of the effective yield
	/// strength of Table 3.1, linear between the tabulated temperatures; this strategy reduces the
	/// strength only and gives no degraded material curve.
	/// </summary>
	public class PlateStrategyEurocode : IPlateStrategy
	{
		// EN 1993-1-2, Table 3.1: steel temperature [deg C] and k_y,theta of carbon steel.
		private static readonly double[] Temperatures = { 20, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200 };
		private static readonly double[] Factors = { 1.0, 1.0, 1.0, 1.0, 1.0, 0.78, 0.47, 0.23, 0.11, 0.06, 0.04, 0.02, 0.0 };

		/// <summary>
		/// k_y,theta at <paramref name="temperature"/> in deg C: 1.0 up to 400, 0.0 from 1200 on,
		/// interpolated between the table rows.
		/// </summary>
		public double GetPlatekyTheta(double temperature)
		{
			if (temperature <= Temperatures[0])
			{
				return Factors[0];
			}

			for (int i = 1; i < Temperatures.Length; i++)
			{
				if (temperature <= Temperatures[i])
				{
					return SyneLin.Connections.MathUtils.LinearInterpolation(Temperatures[i - 1], Factors[i - 1], Temperatures[i], Factors[i], temperature, false);
				}
			}

			return Factors[Factors.Length - 1];
		}

		public ITemperatureCurve2D GetSteelPlatesFireDesignNonLinMatDegradCurve(double temperature, IMatSteel matSteel, double safetyFactor)
		{
			return null;
		}
	}
}
