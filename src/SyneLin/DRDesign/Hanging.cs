namespace SyneLin.DRDesign
{
    /// <summary>
    /// A hanging (suspension) reinforcement bar of a 2D design model.
    /// </summary>
    public class Hanging : Reinforcement2D
    {
    }
}
