/*
 * Declares rendering a cartesian chart model to an image stream at a given pixel size and DPI.
 */
using System.IO;
using CI.Common.Models;

namespace PrideZa.Connections.PresentationLogic.Services
{
    public interface ICartesianChartRenderer
    {
        Stream Render(ICartesianChartModel chartData, int pictWidth, int pictHeight,
            double dpiX, double dpiY);
    }
}
