/*
 * Renders the pictures configured in the gallery for this connection. It fetches the Thumbnail
 * picture settings for the BlobConDoc template app, by connection Id, from the gallery blob
 * storage. For each item, factories build a drawing setup, custom viewport settings named after
 * the item Id, and a viewport strategy. Clipping-box items are rendered by the clipping-box
 * creator with that box's data, and all others by the design image creator with the strategy. Each
 * result is wrapped with the item name, aligned left, and the results are concatenated in the
 * order they are returned.
 */
using System.Collections.Generic;
using System.Text;
using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.Connections.PresentationLogic.Factories;
using PrideZa.Connections.PresentationLogic.Strategies;
using PrideZa.Connections.Report.Services;
using PrideZa.Models.Connection;
using PrideZa.Public;
using PrideZa.Services.Connections.GalleryProvider.Services;
using System.Threading;
using System.Threading.Tasks;
using static PrideZa.Connections.PresentationLogic.Dto.StandardViewportSettings;

namespace PrideZa.Connections.Report.Sections;

internal class DesignGalleryImage : IReportSection
{
	private IBlobStorage _galleryStorage;

	private readonly IGalleryProviderService _galleryProviderService;

	private readonly IDesignImageCreator _designImageCreator;

	private readonly IClippingBoxImageCreator _clippingBoxImageCreator;

	private readonly IImageStorageService _imageStorageService;

	private readonly IConnectionDrawingSetupFactory _connectionDrawingSetupFactory;

	private readonly ICustomViewportSettingsFactory _customViewportSettingsFactory;

	private readonly IViewportSettingsStrategyFactory _viewportSettingsStrategyFactory;

	private readonly IConnectionDataModel _connectionDataModel;

	public DesignGalleryImage(IBlobStorage galleryStorage, IGalleryProviderService galleryProviderService, IDesignImageCreator designImageCreator, IClippingBoxImageCreator clippingBoxImageCreator, IImageStorageService imageStorageService, IConnectionDrawingSetupFactory connectionDrawingSetupFactory, ICustomViewportSettingsFactory customViewportSettingsFactory, IViewportSettingsStrategyFactory viewportSettingsStrategyFactory, IConnectionDataModel connectionDataModel)
	{
		_galleryStorage = galleryStorage;
		_galleryProviderService = galleryProviderService;
		_designImageCreator = designImageCreator;
		_clippingBoxImageCreator = clippingBoxImageCreator;
		_imageStorageService = imageStorageService;
		_connectionDrawingSetupFactory = connectionDrawingSetupFactory;
		_customViewportSettingsFactory = customViewportSettingsFactory;
		_viewportSettingsStrategyFactory = viewportSettingsStrategyFactory;
		_connectionDataModel = connectionDataModel;
	}

	public async Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		// The settings list is awaited in full before any image is generated, and images are then
		// produced one at a time.
		IReadOnlyCollection<PrideZa.Services.Connections.GalleryProvider.Models.PictureGalleryItemDomain> settingsItems = await _galleryProviderService.GetPictureSettingsItemsAsync(PrideZa.Services.Connections.GalleryProvider.Models.GalleryTemplateType.Thumbnail, PrideZa.Services.Connections.GalleryProvider.Models.GalleryTemplateApp.BlobConDoc, _connectionDataModel.Id, _galleryStorage);
		StringBuilder output = new StringBuilder();
		foreach (PrideZa.Services.Connections.GalleryProvider.Models.PictureGalleryItemDomain settingsItem in settingsItems)
		{
			ConModeler.ConnectionPlugIn.ConnectionDrawingSetup setup = _connectionDrawingSetupFactory.Create(settingsItem);
			CustomViewportSettings viewportSetting = _customViewportSettingsFactory.Create(settingsItem, settingsItem.Id.ToString());
			IViewportSettingsStrategy viewportSettingsStrategy = _viewportSettingsStrategyFactory.Create(viewportSetting);
			string html;
			if (setup.IsClippingBox)
			{
				// An item is skipped when its clipping-box id is not in the model's ClippingBox
				// dictionary or maps to null. For example, if item settings name box 4 and the
				// model has no box 4, that item adds nothing.
				if (!_connectionDataModel.DataContract.ClippingBox.TryGetValue(setup.ActualClippingBoxId, out var settings) || settings == null)
				{
					continue;
				}
				// The custom viewport settings are passed directly here, whereas the design image
				// path below receives the strategy built from them.
				html = await _clippingBoxImageCreator.GenerateAsync(viewportSetting, _imageStorageService, setup, settings, cancellationToken);
			}
			else
			{
				html = await _designImageCreator.GenerateAsync(viewportSettingsStrategy, _imageStorageService, setup, cancellationToken);
			}
			// Gallery images are left-aligned, unlike the centred images written by
			// ClippingBoxImages.
			output.Append(ImageHtmlHelper.BuildHtmlOutput(settingsItem.Name, html, TextAlignment.Left));
		}
		return output.ToString();
	}
}
