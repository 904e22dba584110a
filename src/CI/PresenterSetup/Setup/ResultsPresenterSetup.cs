using CI.PresenterSetup.Presenter3D;

namespace CI.PresenterSetup.Setup
{
	/// <summary>Setup of the drawing of results: the 2D element setup and the diagram setup.</summary>
	public class ResultsPresenterSetup
	{
		public Element2DPresenterSetup Element2DSetup { get; set; }

		public ResultsDiagramSetup DiagramSetup { get; set; }
	}
}
