using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel.Concrete.Load
{
    public enum CssEffectType
    {
        Sum,
        LoadProcessAnalysis,
    }
}
