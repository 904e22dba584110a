namespace SyneLin.DRDesign
{
    /// <summary>
    /// Base of the geometric items of a 2D design model that the solver works on (points, lines).
    /// </summary>
    public abstract class SolverData : ModelBase
    {
    }
}
