/*
 * Renders an image of one clipping box of a connection and stores it, returning whatever name the
 * storage service reports. The constructor captures the model, renderer, analysis type, data model
 * and steel settings. GenerateAsync builds a data repository from them, renders the clipping-box
 * image, names it after the viewport and box, and passes the stream to the supplied storage
 * service.
 */
using System;
using System.Threading.Tasks;
using SyneLin.Connections.Model;
using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.BimApi;
using PrideZa.Connections.PresentationLogic.Services;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using ConModeler.ConnectionPlugIn;
using PrideZa.Models.Connection;
using PrideZa.ConnectionBasicTypes.SharedSettings;

namespace PrideZa.Connections.Report.Services
{
	internal class ClippingBoxImageCreator : IClippingBoxImageCreator
	{
		private readonly IConnectionModel _connectionModel;
		private readonly IModelImageRenderer _modelImageRenderer;
		private readonly ConnectionHeaderData.AnalysisCheckType _analysisType;
		private readonly IConnectionDataModel _connectionDataModel;
		private readonly ISteelSettingsProvider _steelSettingsProvider;

		public ClippingBoxImageCreator(
			IConnectionModel connectionModel,
			IModelImageRenderer modelImageRenderer,
			ConnectionHeaderData.AnalysisCheckType analysisType,
			IConnectionDataModel connectionDataModel,
			ISteelSettingsProvider steelSettingsProvider)
		{
			_connectionModel = connectionModel;
			_modelImageRenderer = modelImageRenderer;
			_analysisType = analysisType;
			_connectionDataModel = connectionDataModel;
			_steelSettingsProvider = steelSettingsProvider;
		}

		public async Task<string> GenerateAsync(
			ViewportSettings viewportSettings,
			IImageStorageService imageStorageService,
			ConnectionDrawingSetup drawingSetup,
			ClippingBoxData clippingBoxData,
			System.Threading.CancellationToken cancellationToken)
		{
			// A new repository is built on every call from the captured state plus the data
			// model's contract; no calc cases are passed on this path.
			var connectionDataRepository = SimpleConnectionDataRepositoryFactory.CreateConnectionDataRepository(_connectionModel, _analysisType, _steelSettingsProvider, _connectionDataModel.DataContract);

			// The using declaration keeps the stream open until the method returns, which is after
			// SaveImage has read it.
			using var stream = await _modelImageRenderer
				.RenderClippingBoxAsync(connectionDataRepository, viewportSettings, clippingBoxData, drawingSetup, cancellationToken)
				.ConfigureAwait(false);

			// Example: viewport name "Front", box Id 3 and ImageFormat.Png give "Front_CB3png".
			var imageName = $"{viewportSettings.Name}_CB{clippingBoxData.Id}{viewportSettings.Format.ToString().ToLower()}";

			return imageStorageService.SaveImage(viewportSettings.Format, stream, imageName);
		}
	}
}
