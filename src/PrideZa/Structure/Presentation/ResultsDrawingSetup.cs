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
	}
}
