namespace SyneLin.DRDesign
{
    /// <summary>
    /// Range tests within a tolerance.
    /// </summary>
    public static class MathTool
    {
        /// <summary>Whether <paramref name="value"/> lies between 0 and <paramref name="limit"/>.</summary>
        public static bool IsBetween(double value, double limit, double tolerance)
        {
            return value >= -tolerance && value <= limit + tolerance;
        }
    }
}
