namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    using System;

    /// <summary>
    /// Rounding of the auto design's dimensions up to the precision of the settings.
    /// </summary>
    internal static class AutoDesignHelper
    {
        public static double GetRoundedUpBoltSpacing(double spacing, double increment) => RoundUp(spacing, increment);

        public static double GetRoundedUpPlateDimension(double dimension, double increment) => RoundUp(dimension, increment);

        // Up to the next multiple of the increment; the quotient is rounded first so a value
        // already on a multiple stays. Without an increment the value stays as it is.
        private static double RoundUp(double value, double increment) =>
            increment > 0 ? Math.Ceiling(Math.Round(value / increment, 9)) * increment : value;
    }
}
