using AnalysisModel;

namespace PrideZa.Structure.Presentation
{
	/// <summary>
	/// The analysis whose results a setup shows.
	/// </summary>
	public class SetupAnalysisType
	{
		/// <summary>The solver analysis that gave the shown results.</summary>
		public SolverAnalysisType SolverType { get; set; }

		/// <summary>The model the analysis ran on.</summary>
		public StructureModelType ModelType { get; set; }
	}
}
