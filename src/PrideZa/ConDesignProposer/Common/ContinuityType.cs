namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Whether a member runs on through the connection node or ends in it.</summary>
    public enum ContinuityType
    {
        NonContinuous = 0,
        Continuous,
    }
}
