using FrameModeler.DataProviderService.Data;
using FrameModeler.ViewModels;
using SyneLin.Common;
using SyneLin.WsBase.Controls;
using Unity;

namespace FrameModeler.Controls
{
    /// <summary>
    /// Presentation manager of the frame modeler: follows the UI status of the frame data and shows
    /// the main view model of the current project.
    /// </summary>
    public class PresentationManager : PresentationManagerBase<FrameData, MainViewModel>
    {
        public PresentationManager(IUnityContainer container, IWsPipe dalModel)
            : base(container, dalModel)
        {
        }
    }
}
