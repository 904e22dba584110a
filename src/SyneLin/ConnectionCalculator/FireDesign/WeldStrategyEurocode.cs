using System;

namespace SyneLin.ConnectionCalculator.FireDesign
{
    /// <summary>
    /// Welds in fire to EN 1993-1-2 Annex D: the strength reduction factor k_w,theta of Table D.1,
    /// linear between the tabulated temperatures.
    /// </summary>
    public class WeldStrategyEurocode : IWeldStrategy
    {
        // EN 1993-1-2, Table D.1: temperature [deg C] and k_w,theta of fillet and butt welds.
        private static readonly double[] Temperatures = { 20, 100, 150, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
        private static readonly double[] Factors = { 1.0, 1.0, 1.0, 1.0, 1.0, 0.876, 0.627, 0.378, 0.130, 0.074, 0.018, 0.0 };

        /// <summary>
        /// k_w,theta at <paramref name="temperature"/> in deg C: 1.0 up to 300, 0.0 from 1000 on,
        /// interpolated between the table rows.
        /// </summary>
        public double GetWeldkwTheta(double temperature)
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
