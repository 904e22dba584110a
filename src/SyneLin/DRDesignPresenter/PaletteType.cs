namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// How the colour palette of a result drawing is scaled.
    /// </summary>
    public enum PaletteType
    {
        Global,
        CaseGlobal,
        Inverse,
        Result,
        ReinforcementCheckValue,
    }
}
