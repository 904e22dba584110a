using CI.PresenterSetup.Presenter3D;
using CI.PresenterSetup.Settings;

namespace CI.PresenterSetup.Setup
{
	/// <summary>Setup of the drawing of results: the 2D element setup and the diagram setup.</summary>
	public class ResultsPresenterSetup
	{
		public ResultsPresenterSetup(IPaletteSettingItems paletteSettings, IViewSetting viewSettings)
		{
			Element2DSetup = new Element2DPresenterSetup { PaletteSettings = paletteSettings, ViewSettings = viewSettings };
			DiagramSetup = new ResultsDiagramSetup();
		}

		public Element2DPresenterSetup Element2DSetup { get; set; }

		public ResultsDiagramSetup DiagramSetup { get; set; }
	}
}
