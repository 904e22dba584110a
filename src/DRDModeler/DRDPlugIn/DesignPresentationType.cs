namespace DRDModeler.DRDPlugIn
{
    /// <summary>How the design stresses are drawn: as tensor arrows, per element, or both.</summary>
    public enum DesignPresentationType
    {
        Arrows,
        Elements,
        Hybrid,
    }
}
