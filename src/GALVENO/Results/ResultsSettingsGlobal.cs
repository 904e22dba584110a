namespace GALVENO.Results
{
	/// <summary>
	/// Global results settings as plain values, so a copy can be changed without touching the
	/// settings held by the results data.
	/// </summary>
	public class ResultsSettingsGlobal : IResultsSettingsGlobal
	{
		public int TypeLoadEvaluation { get; set; }

		public bool ExMinimum { get; set; }

		public bool ExMaximum { get; set; }

		public bool Extreme { get; set; }

		public int ResultsOutputType { get; set; }

		public Results2DLocation Location { get; set; }

		public double Scene2DSectionPosition { get; set; }

		public bool SectionExtreme { get; set; }

		public int Type2DScene3DScene { get; set; }

		public bool DesignMemberStationing { get; set; }

		public int TypeCalcFatigue { get; set; }

		public int PlasticityMode { get; set; }

		public bool CalcCombiForStage { get; set; }

		public bool MeshDeformed { get; set; }

		public bool DrawMesh { get; set; }

		public double DeformationIncrease { get; set; }

		public InternalForcesSettings InternalForcesSettings { get; set; } = new InternalForcesSettings();

		public DeformationDirection DeformationDirection { get; set; }

		public TypeForces TypeForces { get; set; }
	}
}
