/*
 * Declares two ways to obtain an IModelImageRenderer. One is asynchronous and cancellable, built
 * from general settings for reports. The other is synchronous, built from given colors and 3D
 * scene settings.
 */
using System.Threading;
using System.Threading.Tasks;
using PrideZa.SharedSettings;

namespace PrideZa.Connections.PresentationLogic.Services
{
    public interface IModelImageRendererFactory
    {
        Task<IModelImageRenderer> CreateForReportAsync(ISettings<SharedSettings.Models.GeneralSettings> generalSettings, CancellationToken cancellationToken);
        IModelImageRenderer Create(SharedSettings.Models.Colors colors, SharedSettings.Models.Scene3d scene3dSettings);
    }
}
