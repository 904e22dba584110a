/*
 * Builds a one-row, two-cell HTML table that places a generated connection image beside the
 * materials listing and, when the model has concrete blocks, the foundation block details.
 * BuildAsync first renders the image through the viewport strategy and the image creator. It then
 * creates nested Materials and FoundationBlock sections and embeds their HTML in the second cell.
 * Fasteners for the materials cell come from all connectors in the model's AllConnectors rather
 * than being passed in.
 */
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.Connections.PresentationLogic.Factories;
using PrideZa.Connections.PresentationLogic.Strategies;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Services;
using PrideZa.ReportTools;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections;

internal class DesignMaterialsWithImage : IReportSection
{
	private readonly IDesignImageCreator _designImageCreator;

	private readonly StandardViewportSettings _viewportSettings;

	private readonly IImageStorageService _imageStorageService;

	private readonly IConnectionChecksResourceProvider _resourceProvider;

	private readonly IEnumerable<MaterialData> _materials;

	private readonly IConnectionModel _connectionModel;

	private readonly IDictionary<int, BoltAssemblyData> _boltAssemblies;

	private readonly IDictionary<int, CrossSectionData> _crossSections;

	private readonly IViewportSettingsStrategyFactory _viewportSettingsStrategyFactory;

	private readonly CultureInfo _cultureInfo;

	public DesignMaterialsWithImage(IDesignImageCreator designImageCreator, StandardViewportSettings viewportSettings, IImageStorageService imageStorageService, IConnectionChecksResourceProvider connectionChecksResourceProvider, IEnumerable<MaterialData> materials, IConnectionModel connectionModel, IDictionary<int, BoltAssemblyData> boltAssemblies, IDictionary<int, CrossSectionData> crossSections, IViewportSettingsStrategyFactory viewportSettingsStrategyFactory, CultureInfo cultureInfo)
	{
		_designImageCreator = designImageCreator;
		_viewportSettings = viewportSettings;
		_imageStorageService = imageStorageService;
		_resourceProvider = connectionChecksResourceProvider;
		_materials = materials;
		_connectionModel = connectionModel;
		_boltAssemblies = boltAssemblies;
		_crossSections = crossSections;
		_viewportSettingsStrategyFactory = viewportSettingsStrategyFactory;
		_cultureInfo = cultureInfo;
	}

	public async Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		// The local strategy shares the field's name, so this._viewportSettings is needed to reach
		// the stored settings.
		IViewportSettingsStrategy _viewportSettings = _viewportSettingsStrategyFactory.Create(this._viewportSettings);
		string text = await _designImageCreator.GenerateAsync(_viewportSettings, _imageStorageService, new ConModeler.ConnectionPlugIn.ConnectionDrawingSetup(), cancellationToken);
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendLine("<table class=\"nogrid\">");
		stringBuilder.AppendLine("<tr>");
		stringBuilder.AppendFormat("<td>{0}</td>\r\n", PrideZa.ReportTools.ProtocolHelpers.WriteImg(text, "", "", "250", "250"));
		IList<DTOs.FastenerDto> fasteners = FastenerHelper.GetFasteners(_connectionModel.AllConnectors.Values);
		Materials materialsSection = new Materials(_resourceProvider, _materials, fasteners, SectionType.Nested);
		// The foundation block section is created on every call but built only when the model has
		// concrete blocks.
		FoundationBlock foundationBlockSection = new FoundationBlock(_cultureInfo, _connectionModel, _boltAssemblies, _crossSections, _resourceProvider, SectionType.Nested);
		if (_connectionModel.ConcreteBlocks.Any())
		{
			// Both nested sections are awaited one after the other, materials first, because
			// format arguments are evaluated left to right. The foundation block HTML follows the
			// materials HTML in the same cell.
			stringBuilder.AppendFormat("<td><br/>{0}{1}</td>\r\n", await materialsSection.BuildAsync(cancellationToken), await foundationBlockSection.BuildAsync(cancellationToken));
		}
		else
		{
			stringBuilder.AppendFormat("<td>{0}</td>\r\n", await materialsSection.BuildAsync(cancellationToken));
		}
		stringBuilder.AppendLine("</tr>");
		// The closing tag uses Append, so unlike the earlier lines the result ends without a line
		// break.
		stringBuilder.Append("</table>");
		return stringBuilder.ToString();
	}
}
