namespace SyneLin.WsLibCssService.Grcs
{
    /// <summary>How the dimension lines of the bars are drawn in the reinforced cross-section picture.</summary>
    public enum DimLineBarsTypes
    {
        Standard,
    }
}
