/*
 * Declares synchronous rendering of 2D scenes and result legends to image streams, plus an
 * asynchronous check-image render. Each method takes a CultureInfo. The plain scene and legend
 * renders take pixel width, height and DPI. The auto-zoom scene render omits DPI, and the check
 * image takes neither size nor DPI.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using GALVENO.Results.Presenter;
using CI.SceneDrw2D;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using SyneLin.WsBase.SharedSettings;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.SharedSettings;

namespace PrideZa.Connections.PresentationLogic.Services
{
    public interface IScene2DRenderer
    {
        Stream RenderScene2D(Scene2D scene, CultureInfo cultureInfo, int pictWidth, int pictHeight, double dpiX, double dpiY);

        /// <summary>
        /// Same as RenderScene2D without DPI arguments, with zoom fitted automatically.
        /// </summary>
        Stream RenderScene2DWithAutoZoom(Scene2D scene, CultureInfo cultureInfo, int pictWidth, int pictHeight);

        Stream RenderLegendSceneReport(
            IResultsData resultsData,
            CultureInfo cultureInfo, 
            int pictWidth,
            int pictHeight,
            double dpiX,
            double dpiY);

        /// <summary>
        /// Matches RenderLegendSceneReport but also receives a list of temperatures.
        /// </summary>
        Stream RenderTemperatureLegendSceneReport(
            IResultsData resultsData,
            CultureInfo cultureInfo, 
            int pictWidth,
            int pictHeight,
            double dpiX,
            double dpiY, 
            IList<double> temperatures);     

        /// <summary>
        /// Takes the full check context, from setups, check results and the connection model to the
        /// FEM item, weld presentation and palette settings, plus the design code.
        /// </summary>
        Task<Stream> RenderCheckImageAsync(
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
            CultureInfo cultureInfo);
    }
}
