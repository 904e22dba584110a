namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>Keys of the attributes the open model puts on cross-sections; each key is its own name.</summary>
    public static class CssConstants
    {
        public const string P_CROSS_SECTION_COMPONENT_ID = nameof(P_CROSS_SECTION_COMPONENT_ID);
    }
}
