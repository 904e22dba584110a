/*
 * Renders one chart image for each total capacity result. Each image is saved through the image
 * storage service, and for each one the method appends an img tag followed by a caption line. A
 * null or empty data source yields an empty string.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace PrideZa.Connections.Report.Sections;

using System.Text;
using PrideZa.Connections.Report.DTOs;
using PrideZa.Connections.Report.Factories;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Services;
using PrideZa.ReportTools;
using ConModeler.ConnectionPlugIn;

/// <summary>
/// Responsible for generating the HTML protocol for check resolution.
/// </summary>
/// <param name="dataSource">
/// data.
/// </param>
internal class CheckTotalCapacityImage(
	ICollection<AnalysisCheckResData> dataSource,
	IImageStorageService imageStorageService,
	Image2DSettings image2DSettings,
	IConnectionChecksResourceProvider connectionChecksResourceProvider,
	ICartesianChartFactory cartesianChartFactory) : IReportSection
{
	/// <inheritdoc />
	public async Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		if (dataSource == null || dataSource.Count == 0)
		{
			return string.Empty;
		}

		var stringBuilder = new StringBuilder();
		// This is a 1-based counter that makes each saved image name unique. For example, if the
		// settings Name is "chart", the images are saved as "chart1", "chart2" and so on.
		int counter = 1;
		foreach (var data in dataSource)
		{
			string title = connectionChecksResourceProvider.GetString("AnalysisType_TotalCapacity");

			// The rendered stream is disposed when the using block ends, so SaveImage has to
			// finish reading it inside the block.
			using (var stream = await cartesianChartFactory.CreateAndRenderAsync(data, connectionChecksResourceProvider, image2DSettings))
			{
				string pathToImage = imageStorageService.SaveImage(image2DSettings.Format, stream, $"{image2DSettings.Name}{counter}");
				stringBuilder.AppendLine(ProtocolHelpers.WriteImg(pathToImage, title, string.Empty, string.Empty, string.Empty));
				// The caption joins the title and the load case, for example "<title>, LC1".
				stringBuilder.AppendFormat("<br /><span>{0}</span> <br/>", title + ", " + data.LoadCase);
				counter++;
			}
		}

		return stringBuilder.ToString();
	}
}
