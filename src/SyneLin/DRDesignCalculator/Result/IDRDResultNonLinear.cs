using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
    public interface IDRDResultNonLinear : IDRDResult
    {
        bool HasResult { get; }

        int IncrementsCount { get; }

        IDRCalcCase CalcCase { get; }

        int GetMaxIncrementOnLoadCases();
    }
}
