using ConModeler.ConnectionPlugIn;

namespace PrideZa.Structure.Presentation
{
	/// <summary>
	/// Setup handed to every task that builds the 3D scene of the member design model: how the model
	/// and its results are drawn.
	/// </summary>
	public class SMemberSceneBuilderSetup
	{
		/// <summary>How the model and its results are drawn.</summary>
		public SceneDrawingSetup DrawingSetup { get; set; } = new SceneDrawingSetup();

		/// <summary>
		/// How the model and its results are drawn: what is shown, for which load case and analysis,
		/// and the scales.
		/// </summary>
		public class SceneDrawingSetup
		{
			/// <summary>The range of the drawn result values; the tasks widen it as they add diagrams.</summary>
			public ValueScale Scale { get; set; } = new ValueScale();

			/// <summary>The load case whose results are drawn.</summary>
			public int LoadCaseId { get; set; }

			/// <summary>The buckling mode drawn.</summary>
			public int ModeIndex { get; set; }

			/// <summary>The analysis whose results are drawn.</summary>
			public SetupAnalysisType AnalysisType { get; set; } = new SetupAnalysisType();

			/// <summary>Factor the deformations are drawn with.</summary>
			public double DisplacementScale { get; set; } = 1.0;

			public eConnectionTransparency Transparency { get; set; }

			public bool ShowResults { get; set; }

			/// <summary>Which results are drawn.</summary>
			public ResultsType ResultsType { get; set; }

			public bool ShowInternalForces { get; set; }

			public bool ShowDeformations { get; set; }

			/// <summary>Whether the model is drawn in its deformed shape.</summary>
			public bool ShowDeformed { get; set; }

			public bool HideMesh { get; set; }

			public bool DrawImplicitMembers { get; set; }
		}

		/// <summary>
		/// Range of result values drawn.
		/// </summary>
		public class ValueScale
		{
			public double MinValue { get; set; }

			public double MaxValue { get; set; }
		}
	}
}
