namespace SyneLin.DRDesign
{
    /// <summary>
    /// Input of a reinforcement net of a member part; the analysis model builder keeps it with the
    /// net's elements, and the scene marks net objects with it.
    /// </summary>
    public interface IReinforcementNetParam
    {
    }
}
