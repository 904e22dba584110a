/*
 * Turns 2D scenes into PNG image streams. Each method builds WPF controls on the dispatcher thread
 * and lays them out by hand at the picture size with Measure, Arrange and UpdateLayout, since they
 * are never shown in a window. It then loads the scene and the culture-specific watermark and
 * writes the control through BitmapFactory.WritePNG into a MemoryStream that is rewound and
 * returned. The legend and check-result methods build their scenes first and then use the same
 * two-pane TwoScene2DControl layout.
 */
namespace PrideZa.Connections.Wpf.Services
{
    using CI.Common.Models;
    using CI.Common.Tools;
    using CI.ControlLibraryWpf;
    using CI.ControlLibraryWpf.Controls;
    using GALVENO.Results;
    using GALVENO.Results.Presenter;
    using CI.SceneDrw2D;
    using ConModeler.ConnectionPlugIn;
    using ConModeler.Properties;
    using SyneLin.Connections.Model;
    using SyneLin.Controls.Tools;
    using SyneLin.ResultsConnectionPresenter;
    using SyneLin.WsBase.SharedSettings;
    using SyneLin.WsLibCssService;
    using PrideZa.ConnectionBasicTypes.SharedSettings;
    using PrideZa.Connections.PresentationLogic.Services;
    using PrideZa.Connections.Wpf.Helpers;
    using PrideZa.ReportTools.Providers;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Threading.Tasks;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Threading;

    /// <summary>
    /// Represents the renderer of connection images.
    /// </summary>
    public class Scene2DRenderer : IScene2DRenderer
    {
        /// <summary>
        /// 96 dpi matches WPF's device-independent unit, so at these values one layout unit is one
        /// pixel.
        /// </summary>
        private const int DpiX = 96;
        private const int DpiY = 96;
        private readonly IWatermarkProvider watermarkProvider;
        private readonly Dispatcher dispatcher;

        /// <summary>
        /// Initializes a new instance of the <see cref="Scene2DRenderer"/> class.
        /// </summary>
        public Scene2DRenderer(IWatermarkProvider watermarkProvider, Dispatcher dispatcher)
        {
            this.watermarkProvider = watermarkProvider;
            this.dispatcher = dispatcher;
        }

        /// <inheritdoc/>
        public Stream RenderScene2DWithAutoZoom(Scene2D scene, CultureInfo cultureInfo, int pictWidth, int pictHeight)
        {
            // Filled on the dispatcher thread; Invoke is synchronous, so the stream is complete by
            // the time it is rewound below.
            MemoryStream wpfStream = new MemoryStream();
            string watermark = this.watermarkProvider.GetWatermark(cultureInfo);

            this.dispatcher.Invoke(() =>
            {
                // setup image size. It can be output from dibCDP == null if shape is empty or geometry is not defined.
                var pictureWidth = pictWidth * DpiX;
                var pictureHeight = pictHeight * DpiY;

                Scene2DAutoZoom dibCDP = new Scene2DAutoZoom();
                dibCDP.Description = scene.Name;
                dibCDP.Background = System.Windows.Media.Brushes.White;

                var test = new Border()
                {
                    Child = dibCDP
                };

                // The Border's DPI scale divides the pixel size to give a layout size. Example:
                // pictWidth 5 gives 480 px; with a scale of 1.25 the layout is 384 units wide, and
                // the PNG is written 384 px wide at 120 dpi.
                DpiScale dpi = VisualTreeHelper.GetDpi(test);
                double dXFactor = dpi.DpiScaleX;
                double dYFactor = dpi.DpiScaleY;

                double tmpPctWidth = pictureWidth / dXFactor;
                double tmpPictHeigth = pictureHeight / dYFactor;

                // The control is in no window, so layout is forced here and again after ZoomAll,
                // so the zoom sees the arranged size and the PNG shows the zoomed result.
                test.Measure(new (tmpPctWidth, tmpPictHeigth));
                test.Arrange(new (0, 0, tmpPctWidth, tmpPictHeigth));
                test.UpdateLayout();

                dibCDP.PresenterScene.WaterMark = watermark;

                dibCDP.UpdateScene(scene, true);
                dibCDP.ZoomAll();

                test.UpdateLayout();

                // setup stream
                double ndpiX = DpiX * dXFactor;
                double ndpiY = DpiY * dYFactor;

                pictureWidth = (int)(pictureWidth / dXFactor);
                pictureHeight = (int)(pictureHeight / dYFactor);

                BitmapFactory.WritePNG(test, wpfStream, pictureWidth, pictureHeight, ndpiX, ndpiY);
            });

            wpfStream.Position = 0;

            // The PNG is decoded again so CreateTrimmedBitmap (second argument 10) can trim it,
            // and the trimmed copy is encoded as PNG into a new, rewound stream.
            using (var image = new Bitmap(wpfStream))
            using (var croppedBitmap = BitmapFactory.CreateTrimmedBitmap(image, 10))
            {
                MemoryStream trimmedImageStream = new MemoryStream();

                croppedBitmap.Save(trimmedImageStream, ImageFormat.Png);
                trimmedImageStream.Position = 0;
                return trimmedImageStream;
            }
        }

        /// <inheritdoc/>
        public Stream RenderScene2D(Scene2D scene, CultureInfo cultureInfo, int pictWidth, int pictHeight, double dpiX, double dpiY)
        {
            // The caller's scene is changed in place to the XRight_YUp coordinate system before
            // rendering.
            scene.Coordinate = new () { Coordinate = Scene2D.TypeCoordinate.XRight_YUp };
            string watermark = this.watermarkProvider.GetWatermark(cultureInfo);

            MemoryStream imageStream = new MemoryStream();

            this.dispatcher.Invoke(() =>
            {
                // region Parent Grid
                var parentGrid = new Grid();

                // region Two Scene 2D
                TwoScene2DControl motherControl = new TwoScene2DControl() { Margin = new System.Windows.Thickness(0.0) };
                parentGrid.Children.Add(motherControl);

                // pictWidth and pictHeight serve directly as layout units and as the PNG pixel
                // size; dpiX and dpiY are only passed on to WritePNG.
                parentGrid.Width = pictWidth;
                parentGrid.Height = pictHeight;

                // Measure and arrange
                parentGrid.Measure(new (pictWidth, pictHeight));
                Rect arrangeRect = new (new (pictWidth, pictHeight));
                parentGrid.Arrange(arrangeRect);

                // Load scenes
                motherControl.LeftPresenter.WaterMark = watermark;
                motherControl.RightPresenter.WaterMark = watermark;

                // Only SceneLeft is set and Split is 1.0, so the two-pane control shows a single
                // scene.
                motherControl.SceneLeft = scene;
                motherControl.Split = 1.0;

                parentGrid.UpdateLayout();

                BitmapFactory.WritePNG(parentGrid, imageStream, pictWidth, pictHeight, dpiX, dpiY);
            });

            imageStream.Position = 0;
            return imageStream;
        }

        /// <inheritdoc/>
        public Stream RenderLegendSceneReport(
            IResultsData resultsData,
            CultureInfo cultureInfo,
            int pictWidth,
            int pictHeight,
            double dpiX,
            double dpiY)
        {
            // Starts as null! and is filled inside the synchronous Invoke, so it is set by the
            // time RenderScene2D runs.
            Scene2D scene = null!;
            // The spectrum is created on the dispatcher thread; RenderScene2D then dispatches its
            // own rendering.
            this.dispatcher.Invoke(() =>
            {
                scene = SpectrumPresenter.CreateColorSpectrum(resultsData, string.Empty);
            });

            return this.RenderScene2D(scene, cultureInfo, pictWidth, pictHeight, dpiX, dpiY);
        }

        /// <inheritdoc/>
        public Stream RenderTemperatureLegendSceneReport(
            IResultsData resultsData,
            CultureInfo cultureInfo,
            int pictWidth,
            int pictHeight,
            double dpiX,
            double dpiY,
            System.Collections.Generic.IList<double> temperatures)
        {
            // Unlike RenderLegendSceneReport, this builds the spectrum on the calling thread; its
            // title is the "Temperature" resource string in the requested culture.
            Scene2D scene = SpectrumPresenter.CreateColorSpectrumTemp(temperatures, CheckResultDetails.ResourceManager.GetString("Temperature", cultureInfo));
            return this.RenderScene2D(scene, cultureInfo, pictWidth, pictHeight, dpiX, dpiY);
        }

        /// <inheritdoc/>
        public async Task<Stream> RenderCheckImageAsync(
            CheckSetupData checkSetupData,
            ConnectionDrawingSetup drawSetup,
            CheckResultsData checkResultsData,
            IConnectionModel connectionModel,
            ISteelSettingsProvider steelSettingsProvider,
            CodeType designCode,
            IConItemFEM conItemFEM,
            IResultsData resultsData,
            IConItemWeldPresentation conItemWeldPresentation,
            PaletteSettingData paletteSettingData,
            CultureInfo cultureInfo)
        {
            MemoryStream imageStream = new MemoryStream();
            string watermark = this.watermarkProvider.GetWatermark(cultureInfo);
            // Check images have a fixed size: 600×400 units at 96 dpi.
            int dpiX = DpiX;
            int dpiY = DpiY;
            int pictWidth = 600;
            int pictHeight = 400;

            await this.dispatcher.InvokeAsync(() =>
            {                
                // Both scenes are built inside the dispatcher operation, on the same thread as the
                // controls that show them.
                Scene2D legendScene = Scene2DHelper.LegendScene(drawSetup, checkSetupData, checkResultsData, connectionModel, resultsData, conItemWeldPresentation, cultureInfo);
                Scene2D resultScene = Scene2DHelper.CheckResultsScene(checkSetupData, drawSetup, checkResultsData, connectionModel, steelSettingsProvider, designCode, conItemFEM, resultsData, conItemWeldPresentation, paletteSettingData, cultureInfo);

                Grid parentGrid = new Grid();
                TwoScene2DControl twoScene2DControl = new TwoScene2DControl() { Margin = new System.Windows.Thickness(0.0) };
                parentGrid.Children.Add(twoScene2DControl);

                parentGrid.Width = pictWidth;
                parentGrid.Height = pictHeight;

                // Measure and arrange
                parentGrid.Measure(new (pictWidth, pictHeight));
                Rect arrangeRect = new (new (pictWidth, pictHeight));
                parentGrid.Arrange(arrangeRect);

                twoScene2DControl.LeftPresenter.WaterMark = watermark;
                twoScene2DControl.RightPresenter.WaterMark = watermark;
                // Results fill the left pane and the legend the right pane, with Split at 0.666.
                twoScene2DControl.SceneLeft = resultScene;
                twoScene2DControl.SceneRight = legendScene;
                twoScene2DControl.Split = 0.666;

                parentGrid.UpdateLayout();
                BitmapFactory.WritePNG(parentGrid, imageStream, pictWidth, pictHeight, dpiX, dpiY);
            });
            // Rewound after the awaited operation completes, so the caller reads from the start.
            imageStream.Position = 0;
            return imageStream;
        }
    }
}
