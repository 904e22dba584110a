using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
    public interface IDRDResultNonLinear : IDRDResult
    {
        bool HasResult { get; }

        int IncrementsCount { get; }

        IDRCalcCase CalcCase { get; }

        int GetMaxIncrementOnLoadCases();

        /// <summary>The results at the finite element nodes of the member part at the load increment; null when it has none.</summary>
        System.Collections.Generic.IEnumerable<ResultNode> GetNodeResult(MemberPart2D part, int increment);

        /// <summary>The results at the polygon vertices of the member part at the load increment; null when it has none.</summary>
        System.Collections.Generic.IEnumerable<ResultNode> GetVertexResult(MemberPart2D part, int increment);
    }
}
