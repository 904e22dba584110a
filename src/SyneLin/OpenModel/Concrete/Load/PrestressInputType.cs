using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.Load
{
    public enum PrestressInputType
    {
        StressPerStage,
        Losses,
    }
}
