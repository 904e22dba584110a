namespace SyneLin.DRDesign
{
    /// <summary>
    /// How a longitudinal reinforcement bar ends (anchorage of the bar end).
    /// </summary>
    public enum LongReinfEndType
    {
        None,
        ContinuousBar,
        ContinuousBarOutside,
        ContinuousBarAnchored,
        PerfectBond,
        HookBend180Degree,
        HookBend180DegreeOutside,
        EquivalentStraightLength,
        ActiveSupport,
        Free,
    }
}
