/*
 * Exposes the wizard's 3D preview: its viewport and renderer type, redrawing and failure flags
 * with change notification, and an async redraw. The redraw draws a design item using the given
 * add-connection arguments.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using CI.GraphicModel;
using GALVENO.Services.Common.Setup;
using PrideZa.ConDesignProposer.Common;
using PrideZa.ConnectionChecks.Service;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    public interface IScene3DViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Viewport
        /// </summary>
        IViewport Viewport { get; set; }

        RendererType ViewportRenderer { get; set; }

        bool IsRedrawing { get; }

        bool RedrawingFailed { get; }

        Task RedrawSceneAsync(IConDesignItem conDesignItem, IAddConnectionArguments addConnectionSettings);
    }
}
