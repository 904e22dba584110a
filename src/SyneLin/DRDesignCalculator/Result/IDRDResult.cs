using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
    public interface IDRDResult
    {
        IDRModel Model { get; }
    }
}
