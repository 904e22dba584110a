/*
 * Builds the bill-of-material section with tables and the large drawing. It writes a level-2
 * chapter header with the localized title, then the inherited BuildInternal output, then
 * BuildBomLargeDrawing. It is the tables-only variant plus the drawing, or the complete variant
 * without the clipping box images.
 */
using SyneLin.Connections.Model;
using PrideZa.Connections.PresentationLogic.Services;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Services;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.Models.Connection;
using PrideZa.ReportTools;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections
{
	/// <inheritdoc cref="IReportSection"/>
	internal sealed class BillOfMaterialTablesAndImages : BillOfMaterialBase, IReportSection
	{
		private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

		/// <summary>
		/// Initializes a new instance of the <see cref="BillOfMaterialTablesAndImages"/> class.
		/// </summary>
		public BillOfMaterialTablesAndImages(
			IImageStorageService imageStorageService, 
			CultureInfo cultureInfo, 
			IScene2DRenderer scene2DRenderer,
			IConnectionModel connectionModel,
			IConnectionDataModel connectionDataModel,
			ISteelSettingsProvider steelSettingsProvider,
			IConnectionChecksResourceProvider connectionChecksResourceProvider) :
			base(imageStorageService, cultureInfo, scene2DRenderer, connectionModel, connectionDataModel, steelSettingsProvider, connectionChecksResourceProvider)
		{
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		}

		/// <summary>
		/// Runs synchronously and ignores the token; the result is returned through
		/// Task.FromResult.
		/// </summary>
		public Task<string> BuildAsync(CancellationToken cancellationToken)
		{
			StringBuilder report = new StringBuilder();

			// A2.BILL OF MATERIAL
			string bom = this.connectionChecksResourceProvider.GetString(Properties.Resources.Id.BOMTitle);
			report.AppendLine(ProtocolHelpers.WriteChapterHeader(2, bom, "BillOfMaterialTablesAndImages"));

			report.AppendLine(BuildInternal());

			// The drawing is appended after the tables, so it appears below them in the resulting
			// text.
			report.AppendLine(BuildBomLargeDrawing());

			return Task.FromResult(report.ToString());
		}
	}
}
