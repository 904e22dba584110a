/*
 * Defines a nonconformity analysis that adds no behavior of its own, only passing its constructor
 * arguments to the base class.
 */
using AnalysisModel;
using SyneLin.DRDesign.Nonconformity;

namespace Singletons
{
	internal class DrNonconformityAnalysis : NonconformityAnalysisBase
	{
		internal DrNonconformityAnalysis(string name, IAnalysisModel analysisModel, DRModelNonConformities nonConformities) : base(name, analysisModel, nonConformities)
		{
		}
	}
}
