/*
 * Declares a disposable renderer that turns connection data into image streams, asynchronously and
 * with cancellation. One method draws the model, one draws it together with analysis and check
 * results, and one draws a clipping box. The first two take an IViewportSettingsStrategy to set up
 * the camera, while the clipping-box method takes a ViewportSettings value directly.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using AnalysisModel;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.Connections.PresentationLogic.Strategies;
using GALVENO.Results;
using GALVENO.Results.Presenter;

namespace PrideZa.Connections.PresentationLogic.Services
{
    /// <summary>
    /// IModelImageRendererFactory hands out instances of this disposable type, so whoever obtains
    /// one must dispose it when done.
    /// </summary>
    public interface IModelImageRenderer : IDisposable
    {
        Task<Stream> RenderImageAsync(
            IConnectionDataRepository connectionDataRepository,
            IViewportSettingsStrategy viewportSettingsStrategy,
            ConnectionDrawingSetup drawingSetup,
            CancellationToken cancellationToken);

        /// <summary>
        /// On top of the drawing and check setups, this method takes the steel settings, analysis
        /// model, results data and global result settings.
        /// </summary>
        Task<Stream> RenderImageResultsAsync(
            IViewportSettingsStrategy viewportSettingsStrategy,
            ConnectionDrawingSetup drawSetup,
            CheckSetupData checkSetup,
            ISteelSettingsProvider steelSettingsProvider,
            IConnectionDataRepository connectionDataRepository,
            IAnalysisModel analysisModel,
            IResultsData presentationResults,
            IResultsSettingsGlobal resultsSettingsGlobal, 
            CancellationToken cancellationToken);

        /// <summary>
        /// Takes its own ClippingBoxData alongside the connection data and drawing setup.
        /// </summary>
        Task<Stream> RenderClippingBoxAsync(
            IConnectionDataRepository connectionDataRepository,
            ViewportSettings imageSettings,
            ClippingBoxData data,
            ConnectionDrawingSetup drawSetup,
            CancellationToken cancellationToken);
    }
}
