namespace SyneLin.ConnectionCalculator.FireDesign
{
	/// <summary>
	/// Bolts in fire to EN 1993-1-2 Annex D: the strength reduction factor k_b,theta of Table D.1,
	/// linear between the tabulated temperatures.
	/// </summary>
	public class BoltStrategyEurocode : IBoltStrategy
	{
		// EN 1993-1-2, Table D.1: temperature [deg C] and k_b,theta of bolts (tension and shear).
		private static readonly double[] Temperatures = { 20, 100, 150, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
		private static readonly double[] Factors = { 1.0, 0.968, 0.952, 0.935, 0.903, 0.775, 0.550, 0.220, 0.100, 0.067, 0.033, 0.0 };

		/// <summary>
		/// k_b,theta at <paramref name="temperature"/> in deg C: 1.0 up to 20, 0.0 from 1000 on,
		/// interpolated between the table rows.
		/// </summary>
		public double GetBoltkbTheta(double temperature)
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
	}
}
