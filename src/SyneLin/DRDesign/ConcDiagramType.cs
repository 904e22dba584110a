namespace SyneLin.DRDesign
{
    /// <summary>
    /// Shape of the concrete stress-strain diagram.
    /// </summary>
    public enum ConcDiagramType
    {
        Bilinear,
        Parabolic,
        Polygon,
        cdtParabolaNonLinear,
    }
}
