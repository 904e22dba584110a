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

		/// <summary>How the internal forces of members are read.</summary>
		InternalForcesSettings InternalForcesSettings { get; }

		/// <summary>The coordinate system the deformations are read in.</summary>
		DeformationDirection DeformationDirection { get; }

		/// <summary>Which internal force values are read for each section.</summary>
		TypeForces TypeForces { get; }
	}
}
