using AnalysisModel;

namespace SyneLin.DRDesign.Nonconformity
{
    /// <summary>A named inspection of an analysis model; what it finds goes to the model's nonconformities.</summary>
    public abstract class NonconformityAnalysisBase
    {
        protected readonly string name;

        protected readonly IAnalysisModel analysisModel;

        protected readonly DRModelNonConformities nonConformities;

        protected NonconformityAnalysisBase(string name, IAnalysisModel analysisModel, DRModelNonConformities nonConformities)
        {
            this.name = name;
            this.analysisModel = analysisModel;
            this.nonConformities = nonConformities;
        }
    }
}
