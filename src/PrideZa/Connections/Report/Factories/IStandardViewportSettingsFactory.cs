/*
 * Creates StandardViewportSettings for report images in three ways: by view type and name, for a
 * design view, or for a named check shown in a given DisplayTypeMode.
 */
using PrideZa.Connections.PresentationLogic.Dto;
using CI.GraphicModel;

namespace PrideZa.Connections.Report.Factories
{
	internal interface IStandardViewportSettingsFactory
	{
		/// <summary>
		/// blackAndWhite defaults to null, so callers who omit it pass no colour choice.
		/// </summary>
		StandardViewportSettings Create(ViewType viewType, string name, bool? blackAndWhite = null);
		StandardViewportSettings CreateDesign(ViewType viewType, bool? blackAndWhite = null);
		StandardViewportSettings CreateCheck(string checkName, DisplayTypeMode displayTypeMode, bool? blackAndWhite = null);
	}
}
