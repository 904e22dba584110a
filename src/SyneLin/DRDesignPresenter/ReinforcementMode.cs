namespace SyneLin.DRDesignPresenter
{
    /// <summary>What a 2D model drawing shows of the reinforcement: the bars, or the design input factors.</summary>
    public enum ReinforcementMode
    {
        Reinforcement,
        DesignInputFactor,
    }
}
