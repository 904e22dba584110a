/*
 * Renders one design view of a connection as an HTML image block. Each BuildAsync call turns the
 * stored viewport settings into a strategy through the factory. The image creator then generates
 * the picture with the storage service and a new drawing setup, and the returned string is wrapped
 * in HTML captioned with the item and view names.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.Connections.PresentationLogic.Factories;
using PrideZa.Connections.PresentationLogic.Strategies;
using PrideZa.Connections.Report.Services;
using PrideZa.ReportTools;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections;

internal class DesignImage : IReportSection
{
	private readonly string _connItemName;

	private readonly string _viewName;

	private readonly IDesignImageCreator _designImageCreator;

	private readonly StandardViewportSettings _viewportSettings;

	private readonly IImageStorageService _imageStorageService;

	private readonly IViewportSettingsStrategyFactory _viewportSettingsStrategyFactory;

	public DesignImage(string connItemName, string viewName, IDesignImageCreator designImageCreator, StandardViewportSettings viewportSettings, IImageStorageService imageStorageService, IViewportSettingsStrategyFactory viewportSettingsStrategyFactory)
	{
		_connItemName = connItemName;
		_viewName = viewName;
		_designImageCreator = designImageCreator;
		_viewportSettings = viewportSettings;
		_imageStorageService = imageStorageService;
		_viewportSettingsStrategyFactory = viewportSettingsStrategyFactory;
	}

	public async Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		ConnectionDrawingSetup connectionDrawingSetup = new ConnectionDrawingSetup();
		IViewportSettingsStrategy viewportSettings = _viewportSettingsStrategyFactory.Create(_viewportSettings);
		string text = await _designImageCreator.GenerateAsync(viewportSettings, _imageStorageService, connectionDrawingSetup, cancellationToken);
		// The caption joins both names with a comma, so item "C1" and view "Top" give "C1, Top".
		// The string from GenerateAsync is passed through unchanged and aligned left.
		return ImageHtmlHelper.BuildHtmlOutput(_connItemName + ", " + _viewName, text, TextAlignment.Left);
	}
}
