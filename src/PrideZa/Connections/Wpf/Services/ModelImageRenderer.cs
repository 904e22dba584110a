/*
 * Produces still images of a connection's 3D scene without showing the scene to the user. The
 * constructor builds one Scene3D viewport, puts it in a tiny hidden host window and lets the
 * injected IScene3DRenderer set it up. Each render method then runs on the dispatcher thread: it
 * shows the window, has the renderer draw the model, results or clipping box, captures the
 * viewport to a Bitmap, clears the scene and hides the window again. The bitmap is then resized to
 * the requested size and encoded into a rewound MemoryStream that the caller owns. Every call
 * shares the scene, window and viewport, and Dispose tears them down on the dispatcher.
 */
namespace PrideZa.Connections.Wpf.Services
{
    using PrideZa.ConnectionChecks.Service;
    using PrideZa.Connections.PresentationLogic.Dto;
    using PrideZa.Connections.PresentationLogic.Services;
    using PrideZa.Connections.PresentationLogic.Strategies;
    using PrideZa.Connections.Wpf.Controls;
    using PrideZa.ConnectionBasicTypes.SharedSettings;
    using AnalysisModel;
    using GALVENO.Results.Presenter;
    using ConModeler.ConnectionPlugIn;
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using CI.Common.Tools;
    using CI.VelsadexStarter;
    using CI.GraphicModel;
    using GALVENO.UI.Common;
    using GALVENO.Results;
    using GALVENO.Services.Common.Setup;
    using PrideZa.SharedSettings.Models;
    using SyneLin.Controls;

    /// <summary>
    /// Represents the renderer of the model image.
    /// </summary>
    public class ModelImageRenderer : IModelImageRenderer, IDisposable
    {
        /// <summary>
        /// Draws content into the shared viewport and clears it after every capture; the
        /// constructor sets it up against this.scene.Viewport.
        /// </summary>
        private readonly IScene3DRenderer scene3DRenderer;
        /// <summary>
        /// The single scene that every render reuses; Dispose sets it to null.
        /// </summary>
        private Scene3D? scene;
        /// <summary>
        /// Host window for the scene; it is shown only while a capture runs.
        /// </summary>
        private readonly Window hostWindow;
        private bool disposed;
        /// <summary>
        /// Dispatcher of the thread that owns the window and viewport; the render methods and
        /// Dispose reach those objects only through it.
        /// </summary>
        readonly Dispatcher dispatcher;

        /// <inheritdoc/>
        public ModelImageRenderer(IScene3DRenderer scene3DRenderer, Colors colors, Scene3d scene3dSettings, Dispatcher dispatcher)
        {
            this.scene3DRenderer = scene3DRenderer;
            this.dispatcher = dispatcher;
            // The scene has to exist before the host window is built, because
            // CreateHiddenHostWindow puts this.scene's WindowsFormsHost into its grid.
            this.scene = InitializeScene(scene3dSettings.Standard3dGraphics);
            this.hostWindow = this.CreateHiddenHostWindow(scene3dSettings);
            // Viewport setup comes last, once the viewport is hosted; colors and scene3dSettings
            // then hold for every later render.
            this.scene3DRenderer.InitializeViewport(this.scene.Viewport, colors, scene3dSettings);
        }

        /// <inheritdoc/>
        public async Task<Stream?> RenderImageResultsAsync(
            IViewportSettingsStrategy viewportSettingsStrategy,
            ConnectionDrawingSetup drawSetup,
            CheckSetupData checkSetup,
            ISteelSettingsProvider steelSettingsProvider,
            IConnectionDataRepository connectionDataRepository,
            IAnalysisModel analysisModel,
            IResultsData presentationResults,
            IResultsSettingsGlobal resultsSettingsGlobal,
            CancellationToken cancellationToken)
        {
            // Drawing and capture run as one queued operation on the dispatcher thread, because
            // the WPF window and the hosted viewport belong to that thread. The token can cancel
            // the operation while it is still queued. This using disposes the raw bitmap once the
            // stream is written.
            using (var image = await dispatcher.InvokeAsync<Bitmap>(() =>
            {
                this.hostWindow.Show();
                // Result presentation is set up from analysisModel and presentationResults before
                // the scene with results is drawn.
                this.scene3DRenderer.InitializeResultPresenter(analysisModel, presentationResults);
                this.scene3DRenderer.DrawSimpleSceneWithResults(connectionDataRepository, drawSetup, checkSetup, steelSettingsProvider, resultsSettingsGlobal);
                viewportSettingsStrategy.ApplyTo(this.scene.Viewport);

                // ZoomFit runs after drawing and after the strategy's settings, so it frames what
                // was drawn; Invalidate then forces a repaint before the capture.
                this.scene.Viewport.ZoomFit();
                this.scene.Viewport.Invalidate();
                // The capture uses the viewport size (ViewportWidth × ViewportHeight); the output
                // size (Width × Height) is applied later by resizing, e.g. a 1600×1200 capture
                // scaled to 800×600.
                var bitmap = this.scene.Viewport.RenderToBitmap(viewportSettingsStrategy.ViewportSettings.ViewportWidth, viewportSettingsStrategy.ViewportSettings.ViewportHeight);

                // Clearing and hiding leave the shared scene empty and invisible, so the next call
                // starts from nothing.
                this.scene3DRenderer.ClearScene();
                this.hostWindow.Hide();

                return bitmap;
            }, DispatcherPriority.Normal, cancellationToken))
            {

                // Resizing and encoding happen after the dispatcher operation has completed.
                using (Bitmap sizedImage = BitmapHelper.ResizeBitmap(image, new System.Drawing.Size(viewportSettingsStrategy.ViewportSettings.Width, viewportSettingsStrategy.ViewportSettings.Height)))
                {
                    var outputStream = new MemoryStream();
                    sizedImage.Save(outputStream, viewportSettingsStrategy.ViewportSettings.Format);
                    // The stream is rewound so the caller reads the image from its start; it is
                    // not disposed here, so it belongs to the caller.
                    outputStream.Position = 0;
                    return outputStream;
                }
            }
        }

        /// <inheritdoc/>
        public async Task<Stream?> RenderImageAsync(
            IConnectionDataRepository connectionDataRepository,
            IViewportSettingsStrategy viewportSettingsStrategy,
            ConnectionDrawingSetup drawingSetup,
            CancellationToken cancellationToken)
        {
            // Same capture sequence as RenderImageResultsAsync, except the renderer draws only the
            // design model as a SceneType.Simple scene, with no result presentation.
            using (var image = await dispatcher.InvokeAsync(() =>
            {
                this.hostWindow.Show();
                this.scene3DRenderer.DrawDesignModel(connectionDataRepository, SceneType.Simple, drawingSetup);
                viewportSettingsStrategy.ApplyTo(this.scene.Viewport);

                this.scene.Viewport.ZoomFit();
                this.scene.Viewport.Invalidate();
                var bitmap =  this.scene.Viewport.RenderToBitmap(viewportSettingsStrategy.ViewportSettings.ViewportWidth, viewportSettingsStrategy.ViewportSettings.ViewportHeight);

                this.scene3DRenderer.ClearScene();
                this.hostWindow.Hide();

                return bitmap;
            }, DispatcherPriority.Normal, cancellationToken))
            {

                using (Bitmap sizedImage = BitmapHelper.ResizeBitmap(image, new System.Drawing.Size(viewportSettingsStrategy.ViewportSettings.Width, viewportSettingsStrategy.ViewportSettings.Height)))
                {
                    var outputStream = new MemoryStream();
                    sizedImage.Save(outputStream, viewportSettingsStrategy.ViewportSettings.Format);
                    outputStream.Position = 0;
                    return outputStream;
                }
            }
        }

        /// <inheritdoc/>
        public async Task<Stream?> RenderClippingBoxAsync(
            IConnectionDataRepository connectionDataRepository,
            ViewportSettings viewportSettings,
            ClippingBoxData data,
            ConnectionDrawingSetup drawSetup,
            CancellationToken cancellationToken)
        {
            using (var image = await dispatcher.InvokeAsync(() =>
            {
                this.hostWindow.Show();
                this.scene3DRenderer.DrawClippingBox(connectionDataRepository, drawSetup);

                // Display mode and projection are fixed here instead of coming from a strategy:
                // enhanced wireframe and perspective. The camera is then aimed at the clipping
                // box, with data.Reverse passed on.
                this.scene.Viewport.DisplayTypeMode = DisplayTypeMode.EnhancedWireframe;
                this.scene.Viewport.CameraProjectionType = CameraProjection.Perspective;
                this.scene.Viewport.SetViewToClippingBox(data.Reverse);
                this.scene.Viewport.Invalidate();
                // No size is passed here, unlike the other two methods; viewportSettings only sets
                // the size the capture is resized to.
                var bitmap = this.scene.Viewport.RenderToBitmap();

                this.scene3DRenderer.ClearScene();
                this.hostWindow.Hide();

                return bitmap;
            }, DispatcherPriority.Normal, cancellationToken))
            {
                using (Bitmap sizedImage = BitmapHelper.ResizeBitmap(image, new System.Drawing.Size(viewportSettings.Width, viewportSettings.Height)))
                {
                    // Before encoding, the resized image goes through
                    // BitmapFactory.CreateTrimmedBitmap with 10 as its second argument, a step the
                    // other two methods do not have.
                    using (var trimmedImage = BitmapFactory.CreateTrimmedBitmap(sizedImage, 10))
                    {
                        var outputStream = new MemoryStream();
                        trimmedImage.Save(outputStream, viewportSettings.Format);
                        outputStream.Position = 0;
                        return outputStream;
                    }
                }
            }
        }

        #region private methods

        /// <summary>
        /// Builds a borderless 1×1 window that stays out of the taskbar and is not activated when
        /// shown. It is placed at -200,-200, or at 10,10 when ModeForIncompatibleGraphicAdapters is
        /// set. It reads this.scene, so the scene has to be created first.
        /// </summary>
        private Window CreateHiddenHostWindow(Scene3d scene3dSettings)
        {
            var grid = new Grid();
            grid.Children.Add(scene.WindowsFormsHost);

            var window = new Window
            {
                Content = grid,

                // This is a supposed to represent virtual display
                ShowInTaskbar = false,
                ShowActivated = false,
                Left = scene3dSettings.ModeForIncompatibleGraphicAdapters ? 10 : -200,
                Top = scene3dSettings.ModeForIncompatibleGraphicAdapters ? 10 : -200,

                // This is a supposed to represent virtual display
                Width = 1,
                Height = 1,
                WindowStyle = WindowStyle.None,
                WindowState = WindowState.Normal,
                WindowStartupLocation = WindowStartupLocation.Manual
            };
            return window;
        }

        /// <summary>
        /// Creates a scene with a plain viewport that uses the renderer type from settings and has
        /// no origin symbol, no view cube and no planar reflections. The viewport is a WinForms
        /// control, so it is docked and anchored to fill the scene's WindowsFormsHost, which lets
        /// the WPF host window contain it.
        /// </summary>
        private static Scene3D InitializeScene(RendererType rendererType)
        {
            var scene = new Scene3D();

            var viewPort = ViewPortCreator.CreatePlainViewPort();
            scene.Viewport = viewPort;
            viewPort.HideOriginSymbol();
            viewPort.ShowViewCubeIcon = false;
            viewPort.SetRenderer(rendererType);
            viewPort.PlanarReflections = false;

            var winFormsChild = (System.Windows.Forms.Control)viewPort;
            winFormsChild.Dock = System.Windows.Forms.DockStyle.Fill;
            winFormsChild.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            scene.WindowsFormsHost.Child = winFormsChild;

            // Needed to make WindowsFormsHost as large as the child control (Height = Width = 16)
            scene.WindowsFormsHost.Height = 400;
            scene.WindowsFormsHost.Width = 400;

            return scene;
        }

        #endregion

        #region IDisposable Pattern
        /// <summary>
        /// The dispose pattern method.
        /// </summary>
        /// <param name="disposing">Whether we're disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls do nothing. Cleanup is run synchronously on
            // the dispatcher thread, which owns the window and viewport: the viewport is disposed
            // first, then the window is closed, then the scene is disposed and the field cleared.
            // With disposing false only the flag is set.
            if (!disposed)
            {
                if (disposing)
                {
                    dispatcher.Invoke( () =>
                    {
                        if (scene is not null)
                            scene.Viewport?.Dispose();
                        hostWindow?.Close();
                        scene?.Dispose();
                        scene = null!;
                    
                    });
                }
                

                disposed = true;
            }
        }

        /// <summary>
        /// Destroys the object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize keeps any finalizer from running after explicit disposal.
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
