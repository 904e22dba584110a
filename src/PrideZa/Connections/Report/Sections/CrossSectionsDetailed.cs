/*
 * Writes the detailed cross-sections chapter, with one table row per distinct cross section from
 * the base class. For each cross section it builds a fresh 2D scene and renders it to a stream
 * using the injected image settings. It saves the stream through the storage service and writes a
 * row with the HTML-encoded name, the material and an img tag for the saved path. The table is
 * opened with a Name/Material/Drawing head before the loop and closed after it.
 */
using System.IO;
using System.Globalization;
using System.Text;
using CI.DataModel;
using SyneLin.Connections.Model;
using PrideZa.Connections.PresentationLogic.Services;
using PrideZa.Connections.Report.DTOs;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Services;
using PrideZa.Connections.Report.Tools;
using PrideZa.ReportTools;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections;

internal sealed class CrossSectionsDetailed : CrossSectionsBase, IReportSection
{
	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

	private readonly IScene2DRenderer scene2DRenderer;

	private readonly IImageStorageService imageStorageService;

	private readonly Image2DSettings image2DSettings;

	public CrossSectionsDetailed(IEnumerable<IConnectedBeam> beams, IConnectionChecksResourceProvider connectionChecksResourceProvider, IScene2DRenderer scene2DRenderer, IImageStorageService imageStorageService, Image2DSettings image2DSettings)
		: base(beams)
	{
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		this.scene2DRenderer = scene2DRenderer;
		this.imageStorageService = imageStorageService;
		this.image2DSettings = image2DSettings;
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		IList<CrossSectionViewModel> crossSections = GetCrossSections();
		// When the list is empty, nothing is written, including the header and the table tags.
		if (crossSections.Count == 0)
		{
			return Task.FromResult(string.Empty);
		}
		StringBuilder output = new StringBuilder();
		string caption = connectionChecksResourceProvider.GetString("CrossSections");
		output.AppendLine(ProtocolHelpers.WriteChapterHeader(3, caption, "CrossSectionsDetailed"));
		output.AppendLine(ProtocolHelpers.WriteBeginTable());
		ProtocolHelpers.AppendTableHead(output, connectionChecksResourceProvider.GetString("Name"), connectionChecksResourceProvider.GetString("MaterialCaption"), connectionChecksResourceProvider.GetString("Drawing"));
		// Only the first row goes through ConnReportHelper's standard-width helper. Later rows use
		// ProtocolHelpers.AppendTableLine and add "\r\n" after the img tag.
		bool firstImage = true;
		foreach (CrossSectionViewModel crossSection in crossSections)
		{
			CI.SceneDrw2D.Scene2D scene2DCrossSection = CreateScene2D(crossSection.CrossSection);
			// Every image uses the same culture, size and DPI from image2DSettings.
			Stream image = scene2DRenderer.RenderScene2D(scene2DCrossSection, image2DSettings.CultureInfo, image2DSettings.Width, image2DSettings.Height, image2DSettings.DpiX, image2DSettings.DpiY);
			// The file name joins the settings name and the cross-section Id; for example, the
			// name "css" and Id 5 give "css-5". Ids are unique within one build because the base
			// class removes duplicates by Id.
			string path = imageStorageService.SaveImage(image2DSettings.Format, image, $"{image2DSettings.Name}-{((IModelItem)crossSection.CrossSection).Id}");
			string name = ProtocolHelpers.HtmlEncode(crossSection.Name);
			string materialName = ProtocolHelpers.HtmlEncode(crossSection.Material);
			if (firstImage)
			{
				ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(output, name, materialName, ProtocolHelpers.WriteImg(path));
				firstImage = false;
			}
			else
			{
				ProtocolHelpers.AppendTableLine(output, name, materialName, $"{ProtocolHelpers.WriteImg(path)}\r\n");
			}
		}
		output.AppendLine(ProtocolHelpers.WriteEndTable());
		return Task.FromResult(output.ToString());
	}

	/// <summary>
	/// Creates a new, empty scene for each call and lets the cross-section presenter fill it.
	/// </summary>
	private static CI.SceneDrw2D.Scene2D CreateScene2D(GALVENO.StructModel.Libraries.CrossSection.ICrossSection css)
	{
		CI.SceneDrw2D.Scene2D scene2D = new CI.SceneDrw2D.Scene2D();
		GALVENO.UI.Presentation2D.CrossSectionPresenter.PresentCrossSection(css, scene2D);
		return scene2D;
	}
}
