namespace SyneLin.DRDesign
{
    /// <summary>
    /// Component a load acts in: a force along or a moment about one of the axes.
    /// </summary>
    public enum DirectionType
    {
        Fx,
        Fy,
        Fz,
        Mx,
        My,
        Mz,
    }
}
