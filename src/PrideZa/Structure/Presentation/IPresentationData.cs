using CI.DataModel;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberStore.States;
using SyneLin;
using SyneLin.WsLibCssService;

namespace PrideZa.Structure.Presentation
{
	/// <summary>
	/// What the scene and report builders of the member design model read: the project, its model
	/// and the results.
	/// </summary>
	public interface IPresentationData
	{
		/// <summary>The open project.</summary>
		IIdeaProject Project { get; }

		/// <summary>The model: its containers (substructures, members, points, ...).</summary>
		IContainerStorage Model { get; }

		/// <summary>Id of the substructure shown.</summary>
		int SubStructureId { get; }

		/// <summary>Material of the designed members.</summary>
		MaterialType MaterialType { get; }

		/// <summary>How the results are shown.</summary>
		ResultsDrawingSetup ResultsDrawingSetup { get; }

		/// <summary>The view of the app that is shown.</summary>
		SelectedViewEnum SelectedView { get; }

		/// <summary>The load case of the extreme chosen in ResultsDrawingSetup.LoadExtreme.</summary>
		int ExtremeLoadCaseId { get; }

		/// <summary>The results of the model.</summary>
		Results.Results Results { get; }

		/// <summary>Which model is shown: the member or the connection model.</summary>
		StructureModelType ModelType { get; }

		/// <summary>The substructure shown: the one of <see cref="SubStructureId"/> in the model.</summary>
		ISubStructure SubStructure { get; }
	}
}
