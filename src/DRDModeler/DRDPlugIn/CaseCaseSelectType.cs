namespace DRDModeler.DRDPlugIn
{
    /// <summary>Which load cases a drawing takes: the current one, all, or the static or dynamic accidental ones.</summary>
    public enum CaseCaseSelectType
    {
        ForCurrent,
        ForAll,
        StaticAccLoadCase,
        DynamicAccLoadCase,
    }
}
