namespace GALVENO.Results
{
	/// <summary>
	/// Settings shared by all result presentations: load evaluation, extremes, location of 2D
	/// results, and the drawing of the (deformed) mesh.
	/// </summary>
	public interface IResultsSettingsGlobal
	{
		int TypeLoadEvaluation { get; }

		bool ExMinimum { get; }

		bool ExMaximum { get; }

		bool Extreme { get; }

		int ResultsOutputType { get; }

		Results2DLocation Location { get; }

		double Scene2DSectionPosition { get; }

		bool SectionExtreme { get; }

		int Type2DScene3DScene { get; }

		bool DesignMemberStationing { get; }

		int TypeCalcFatigue { get; }

		int PlasticityMode { get; }

		bool CalcCombiForStage { get; }

		bool MeshDeformed { get; }

		bool DrawMesh { get; }

		double DeformationIncrease { get; }
	}
}
