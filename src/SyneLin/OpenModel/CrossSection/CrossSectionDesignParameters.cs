namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>Design parameters of a cross-section, looked up by CrossSectionParameter.GetDoubleCss.</summary>
    public enum CrossSectionDesignParameters
    {
        Thickness,
        Diameter,
        OuterRadius,
    }
}
