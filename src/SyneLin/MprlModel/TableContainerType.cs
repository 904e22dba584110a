namespace SyneLin.MprlModel
{
    /// <summary>
    /// Kind of tables of the section and material library (MPRL) a table belongs to. Other spellings
    /// of one kind share its value.
    /// </summary>
    public enum TableContainerType
    {
        CRSC = 0,
        CrossSection = CRSC,
        Crosssections = CRSC,
        MTRL = 1,
        Material = MTRL,
        Steels = 2,
        BoltAssemblies = 3,
        CrossSectionParameter = 4,
        Nds = 5,
        IdeaDefaults = 6,
        PreRpsMaterialTypes = 7,
        RpsMaterialTypes = 8,
    }
}
