using GALVENO.Results;

namespace PrideZa.Structure.Presentation
{
	/// <summary>
	/// How the results of the member design model are shown: which analysis, load case or extreme,
	/// and which stage.
	/// </summary>
	public class ResultsDrawingSetup
	{
		/// <summary>
		/// Which load the results are shown for: the selected load case (None) or an extreme.
		/// </summary>
		public enum LoadExtremeType
		{
			None,
			Position,
		}

		/// <summary>The selected load case (None) or the extreme shown.</summary>
		public LoadExtremeType LoadExtreme { get; set; }

		/// <summary>The analysis whose results are shown.</summary>
		public SetupAnalysisType AnalysisType { get; set; } = new SetupAnalysisType();

		/// <summary>Whether the internal force diagrams are shown.</summary>
		public bool ShowInternalForces { get; set; }

		/// <summary>The selected construction stage.</summary>
		public int Stage { get; set; }

		/// <summary>The load case whose results are shown.</summary>
		public int LoadCaseId { get; set; }

		/// <summary>The buckling shape shown.</summary>
		public int StabilityShape { get; set; }

		/// <summary>Which results are shown.</summary>
		public ResultsType ResultsType { get; set; }

		/// <summary>Whether the result values are shown.</summary>
		public bool ResultsValues { get; set; }

		/// <summary>Whether the result section of the member was changed.</summary>
		public bool IsResultSectionOfMemberChanged { get; set; }

		/// <summary>The internal force whose diagram is shown.</summary>
		public InternalForces1D InternalForce { get; set; }

		/// <summary>The displacement component shown.</summary>
		public DisplacementVectorSum1D Deformation { get; set; }

		/// <summary>How concrete results are shown.</summary>
		public ConcreteDrawingSettings ConcreteDrawingSettings { get; set; }

		/// <summary>A copy to change; the analysis type is shared, callers replace it.</summary>
		public ResultsDrawingSetup Clone()
		{
			return (ResultsDrawingSetup)MemberwiseClone();
		}
	}
}
