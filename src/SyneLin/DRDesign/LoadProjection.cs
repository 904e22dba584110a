namespace SyneLin.DRDesign
{
    /// <summary>
    /// The system a load of a 2D design model is given in.
    /// </summary>
    public enum LoadProjection
    {
        Global,
    }
}
