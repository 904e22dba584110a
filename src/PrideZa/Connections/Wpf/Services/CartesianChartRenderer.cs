/*
 * Renders a cartesian chart model into an image stream. A RadChartViewPresenter builds the chart,
 * and its viewport goes to DrawControlIntoPNGCommand together with the requested size. The
 * MemoryStream that the command was given is then returned.
 */
namespace PrideZa.Connections.Wpf.Services
{
    using CI.Common.Models;
    using SyneLin.Controls.CartesianChart.PresentationStrategy;
    using SyneLin.Controls.Tools;
    using PrideZa.Connections.PresentationLogic.Services;
    using System.IO;

    /// <summary>
    /// Represents the cartesian chart renderer.
    /// </summary>
    public class CartesianChartRenderer : ICartesianChartRenderer
    {
        /// <inheritdoc />
        public Stream Render(ICartesianChartModel chartData, int pictWidth, int pictHeight, double dpiX, double dpiY)
        {
            RadChartViewPresenter presenter = new ();
            // The chart is created before GetViewport is read, so the viewport handed to the
            // command already holds chartData.
            presenter.CreateChart(chartData);
            DrawControlIntoPNGCommandArg PictureSetup = new()
            {
                FileStream = new MemoryStream(),
                Control = presenter.GetViewport(),
                Width = pictWidth,
                Height = pictHeight,
                ScreenScaleFactor = 1.0
            };
            // Execute works on the setup object, so the stream returned below is the one placed in
            // FileStream above.
            DrawControlIntoPNGCommand.Execute(PictureSetup);
            return PictureSetup.FileStream;
        }
    }
}
