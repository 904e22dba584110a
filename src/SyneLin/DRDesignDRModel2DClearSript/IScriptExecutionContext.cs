namespace SyneLin.DRDesignDRModel2DClearSript
{
    public interface IScriptExecutionContext
    {
        SyneLin.DRDesign.Nonconformity.DRModelNonConformities CollectedIssues { get; }

        int Index { get; }

        int ReinoperationId { get; }
    }
}
