namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Direction in which a member joins the bearing member (column) of a connection.</summary>
    public enum ConnectionDirection
    {
        Unknown = 0,
        Ignored,
        Beta,
        Gamma,
    }
}
