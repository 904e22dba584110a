/*
 * Renders a design image, taking its viewport settings from an IViewportSettingsStrategy, with
 * image storage and drawing setup supplied; the result is a string.
 */
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Connections.PresentationLogic.Strategies;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Services;

internal interface IDesignImageCreator
{
	Task<string> GenerateAsync(IViewportSettingsStrategy viewportSettingsStrategy, IImageStorageService imageStorageService, ConnectionDrawingSetup drawingSetup, CancellationToken cancellationToken);
}
