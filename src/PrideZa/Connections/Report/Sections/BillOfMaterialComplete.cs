/*
 * Builds the complete bill-of-material report section as one string. It writes a level-2 chapter
 * header with the localized title, then the clipping box images, then the output of the inherited
 * BuildInternal and BuildBomLargeDrawing, each as its own line. The constructor passes most
 * dependencies to the base class and keeps its own copies of the ones needed to build the clipping
 * box images.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SyneLin.Connections.Model;
using PrideZa.Connections.PresentationLogic.Services;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Services;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.Models.Connection;
using PrideZa.ReportTools;
using System.Globalization;
using System.Text;

namespace PrideZa.Connections.Report.Sections;

/// <inheritdoc cref="IReportSection"/>
internal sealed class BillOfMaterialComplete : BillOfMaterialBase, IReportSection
{
	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

	private readonly IConnectionDataModel connectionDataModel;

	private readonly IConnectionModel connectionModel;

	private readonly IImageStorageService imageStorageService;

	private readonly IClippingBoxImageCreator clippingBoxImageCreator;

	public BillOfMaterialComplete(
        IImageStorageService imageStorageService,
        CultureInfo cultureInfo,
        IScene2DRenderer scene2DRenderer,
		IClippingBoxImageCreator clippingBoxImageCreator,
		IConnectionDataModel connectionDataModel, 
		IConnectionModel connectionModel, 
		ISteelSettingsProvider steelSettingsProvider, 
		IConnectionChecksResourceProvider connectionChecksResourceProvider) :
		base(imageStorageService, cultureInfo, scene2DRenderer, connectionModel, connectionDataModel, steelSettingsProvider, connectionChecksResourceProvider)
	{
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		this.connectionDataModel = connectionDataModel;
		this.connectionModel = connectionModel;
		this.imageStorageService = imageStorageService;
		this.clippingBoxImageCreator = clippingBoxImageCreator;
	}

	/// <inheritdoc/>
	public async Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		StringBuilder report = new StringBuilder();
		// Cancellation is checked once before any work. After that, the token only reaches the
		// clipping box build, so BuildInternal and BuildBomLargeDrawing run without checking it.
		cancellationToken.ThrowIfCancellationRequested();

		string bom = this.connectionChecksResourceProvider.GetString(Properties.Resources.Id.BOMTitle);
		report.AppendLine(ProtocolHelpers.WriteChapterHeader(2, bom, "BillOfMaterialComplete"));

		// A new ClippingBoxImages instance is created on every call, so no image state carries
		// over from one build to the next.
		ClippingBoxImages clippingBox = new ClippingBoxImages(this.connectionDataModel, connectionModel,
            clippingBoxImageCreator, imageStorageService);
		string clbBoxImages = await clippingBox.BuildAsync(cancellationToken);
		// A null result from the image build becomes an empty line instead of an error, so the
		// tables and drawing are still appended after it.
		report.AppendLine(clbBoxImages ?? string.Empty);

		report.AppendLine(BuildInternal());
		report.AppendLine(BuildBomLargeDrawing());

		return report.ToString();
	}
}
