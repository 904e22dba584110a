namespace SyneLin.DRDesign
{
    /// <summary>
    /// Shape of a concrete stress-strain diagram: its compression branch and its tension branch.
    /// </summary>
    public enum ConcrDiagramType
    {
        Bilinear,
        Parabolic,
        Rectangle,
        Rectangular,
        User,
        UserDefined,
        Compression,
        Tension_Compression,
        Horizontal,
        Inclined,
        Slant,
    }
}
