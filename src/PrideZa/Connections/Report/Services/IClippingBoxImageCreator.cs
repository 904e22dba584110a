/*
 * Renders a clipping box image of a connection from the given viewport settings, drawing setup and
 * clipping box data. An IImageStorageService is supplied for storing the image, and the result is
 * a string.
 */
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Connections.PresentationLogic.Dto;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Services;

internal interface IClippingBoxImageCreator
{
	Task<string> GenerateAsync(ViewportSettings viewportSettings, IImageStorageService imageStorageService, ConnectionDrawingSetup drawingSetup, ClippingBoxData clippingBoxData, CancellationToken cancellationToken);
}
