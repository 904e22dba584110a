namespace SyneLin.DRDesignCalculator.Check
{
    /// <summary>
    /// Value of the stress limitation check shown.
    /// </summary>
    public enum StressLimitationResultType
    {
        Unchecked,
        Sigma,
        CheckValue,
    }
}
