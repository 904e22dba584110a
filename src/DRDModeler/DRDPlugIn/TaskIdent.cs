namespace DRDModeler.DRDPlugIn
{
    /// <summary>The tasks (tabs) of the detail design editor.</summary>
    public enum TaskIdent
    {
        mDRDDesign,
        mDRDCheck,
        CaseCase,
        InternalSizeDesignSection,
        ResearchUnit,
        Archive,
    }
}
