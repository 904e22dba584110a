/*
 * Reuses the connection picker and 3D display of IdeaConViewerViewModel unchanged, with the same
 * scene and service.
 */
using PrideZa.ConnectionChecks.Service;

namespace PrideZa.ConnectionDesign.PresentationLogic.ViewModels
{
	public class WsConViewerViewModel
		: IdeaConViewerViewModel
	{
		public WsConViewerViewModel(Scene3DViewModel scene3dViewModel, IConnectionDataModelService connectionDataModelService) : base(scene3dViewModel, connectionDataModelService)
		{
		}
	}
}
