using System;

namespace SyneLin.ConnectionCalculator
{
    public class CalculatorConcreteBlock
    {
        public static double ConcreteBlockCompressiveResistance(double alphacc, double betaj, double kj, double fck, double gammaC)
        {
            return alphacc * betaj * kj * fck / gammaC;
        }

        public static double AdditionalBearingWidth(double plateThickness, double fy, double fjd, double gammaM0)
        {
            // Example: thickness 20, fy 235, fjd 20, gammaM0 1 gives 20 × √(235/60) ≈ 39.6.
            double c = plateThickness * Math.Sqrt(fy / (3 * fjd * gammaM0));
            // A negative ratio or 0/0 makes the square root NaN, so the width falls back to zero
            // instead of passing NaN on.
            if (Double.IsNaN(c))
            {
                c = 0.0;
            }
            return c;
        }

        public static double Kstiffness(double Ec, double poisson, double Aeff, double h, double d)
        {
            double c = 1.65;
            double e = 0.5;
            double f = 0.3;
            double g = 1;
            double l = 1;
            // l is 1, so this divides by (1.65 + poisson) × √Aeff.
            double kAxial = Ec / ((c + poisson) * Math.Sqrt(Aeff / l));
            double kBending = 1.0 / (f + h / (e * d)) + g;
            return kAxial * kBending;
        }
        /// <summary>
        /// Concentration factor
        /// </summary>
        public static double ConcentrationFactor(double effectiveArea, double supportingArea)
        {
            // The ratio is capped at 3, so a supporting area 16 times the effective area gives 3,
            // not 4. A non-positive effective area returns NaN.
            if (effectiveArea > 0)
                return Math.Min(Math.Sqrt(supportingArea / effectiveArea), 3);
            else
                return Double.NaN;
        }
    }
}
