namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// Kind of the rows of a check result table.
    /// </summary>
    public enum ItemTableType
    {
        Concrete,
        Reinforcement,
        Tendon,
        SLSSummary,
    }
}
