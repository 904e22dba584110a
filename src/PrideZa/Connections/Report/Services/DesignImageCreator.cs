/*
 * Renders the main design image of a connection and stores it under the viewport's own name. The
 * constructor captures the model, renderer, analysis type, data model, calculation cases and steel
 * settings. GenerateAsync builds a data repository from them, renders through the viewport
 * strategy, and passes the stream to the storage service, returning its result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SyneLin.Connections.Model;
using PrideZa.BimApi;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using PrideZa.Connections.PresentationLogic.Services;
using PrideZa.ConnectionCheck;
using PrideZa.Connections.PresentationLogic.Strategies;
using ConModeler.ConnectionPlugIn;
using PrideZa.Models.Connection;
using PrideZa.ConnectionBasicTypes.SharedSettings;

namespace PrideZa.Connections.Report.Services
{
	internal class DesignImageCreator : IDesignImageCreator
	{
		private readonly IConnectionModel _connectionModel;

		private readonly IModelImageRenderer _modelImageRenderer;

		private readonly ConnectionHeaderData.AnalysisCheckType _analysisType;

		private readonly IConnectionDataModel _connectionDataModel;

		/// <summary>
		/// Calculation cases keyed by integer, handed unchanged to the repository factory on each
		/// render.
		/// </summary>
		private readonly Dictionary<int, ConnectionCalcCase> _calcCases;

		private readonly ISteelSettingsProvider _steelSettingsProvider;

		public DesignImageCreator(
			IConnectionModel connectionModel,
			IModelImageRenderer modelImageRenderer,
			ConnectionHeaderData.AnalysisCheckType analysisType,
			IConnectionDataModel connectionDataModel,
			Dictionary<int, ConnectionCalcCase> calcCases,
			ISteelSettingsProvider steelSettingsProvider)
		{
			_connectionModel = connectionModel;
			_modelImageRenderer = modelImageRenderer;
			_analysisType = analysisType;
			_connectionDataModel = connectionDataModel;
			_calcCases = calcCases;
			_steelSettingsProvider = steelSettingsProvider;
		}

		public async Task<string> GenerateAsync(
			IViewportSettingsStrategy viewportSettingsStrategy,
			IImageStorageService imageStorageService,
			ConnectionDrawingSetup drawingSetup,
			System.Threading.CancellationToken cancellationToken)
		{
			var connectionDataRepository = SimpleConnectionDataRepositoryFactory.CreateConnectionDataRepository(_connectionModel, _analysisType, _steelSettingsProvider, _calcCases, _connectionDataModel.DataContract);

			// The stream stays open until the method exits, so SaveImage reads it while it is
			// still valid; ConfigureAwait(false) lets the continuation run without the caller's
			// context.
			using var stream = await _modelImageRenderer
				.RenderImageAsync(connectionDataRepository, viewportSettingsStrategy, drawingSetup, cancellationToken)
				.ConfigureAwait(false);

			// Format and name both come from the strategy's ViewportSettings; unlike the
			// clipping-box image, no suffix is added to the name.
			return imageStorageService.SaveImage(viewportSettingsStrategy.ViewportSettings.Format, stream, viewportSettingsStrategy.ViewportSettings.Name);
		}
	}
}
