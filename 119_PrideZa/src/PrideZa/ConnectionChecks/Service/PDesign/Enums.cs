namespace PrideZa.ConnectionChecks.Service.PDesign
{
    /// <summary>
    /// Which load a weld is designed for; Inhereted uses the load already present on it.
    /// </summary>
    public enum WeldLoadType
    {
        Shear,
        Normal,
        Inhereted
    }

    public enum WeldDesignApproach
    {
        Thickness,
        Resistance
    }

    public enum WeldPlatesRelation
    {
        Rib,
        Doubler
    }
}
