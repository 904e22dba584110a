using System;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Comparisons of floating-point values of the design model.
    /// </summary>
    public static class DoubleUtil
    {
        /// <summary>Closer to zero than ten machine epsilons.</summary>
        public static bool IsZero(double value)
        {
            return Math.Abs(value) < 10.0 * 2.220446049250313E-16;
        }

        /// <summary>The values differ by no more than the tolerance.</summary>
        public static bool AreCloseTol(double value1, double value2, double tolerance)
        {
            return Math.Abs(value1 - value2) <= tolerance;
        }
    }
}
