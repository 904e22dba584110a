using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrideZa.License.Seat;

namespace Licensing
{
	/// <summary>
	/// Serves features from the store when present, otherwise from the account web service.
	/// </summary>
	internal class FeatureCache : IAvailableFeaturesCache
	{
		private readonly ISeatFeatureSource configLoader;
		private readonly IAccountApiWebServiceClient accountApi;

		public FeatureCache(ISeatFeatureSource configLoader, IAccountApiWebServiceClient accountApi)
		{
			this.configLoader = configLoader;
			this.accountApi = accountApi;
		}

		private static readonly PrideZa.Diagnostics.IIdeaLogger logger = PrideZa.Diagnostics.LogFactory.CreateLogger(typeof(FeatureCache), PrideZa.Diagnostics.LoggerCreationOptions.CreateIdeaLogger);

		/// <summary>
		/// Get list of available feature from cache (in memory or file) but if cache is not available, get from web service
		/// </summary>
		/// <param name="hardwareId"></param>
		/// <returns></returns>
		public async Task<List<IFeature>> GetAvailableFeaturesCachedAsync(string hardwareId, System.Threading.CancellationToken cancellationToken)
		{
			logger.LogTrace("Get features from cache");
			// A null result means nothing is stored, so the web service is called. An empty list
			// is not null and is returned as is, so a stored empty list never triggers a fetch.
			var feature = configLoader.GetFeatures();
			if (feature != null)
			{
				return feature;
			}

			// The online path also saves its result, so the next cached call can be served from
			// the store.
			List<IFeature> localAvailbleFeatures = await GetAvailableFeaturesOnlineAsync(hardwareId, cancellationToken).ConfigureAwait(false);

			return localAvailbleFeatures;
		}

		/// <summary>
		/// Get list of available feature from web server without memory cache
		/// </summary>
		/// <param name="hardwareId"></param>
		/// <returns></returns>
		public async Task<List<IFeature>> GetAvailableFeaturesOnlineAsync(string hardwareId, System.Threading.CancellationToken cancellationToken)
		{
			logger.LogTrace("Get features from accouht API");
			// The store is written only after this call completes; if it throws or is cancelled,
			// the stored features stay unchanged.
			List<IFeature> localAvailbleFeatures = await this.accountApi.GetAvailableFeaturesAsync(hardwareId, cancellationToken).ConfigureAwait(false);

			// UPDATE CACHE
			configLoader.SetFeatures(localAvailbleFeatures);

			return localAvailbleFeatures;
		}

		public async Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, bool forceUpdateFromWeb, System.Threading.CancellationToken cancellationToken)
		{
			// When true, the store is never read, only overwritten with the web result.
			if (forceUpdateFromWeb)
			{
				// force update from web, ignore cache
				var newFeature = await GetAvailableFeaturesOnlineAsync(hardwareId, cancellationToken).ConfigureAwait(false);
				return newFeature;
			}
			else
			{
				var newFeature = await GetAvailableFeaturesCachedAsync(hardwareId, cancellationToken).ConfigureAwait(false);
				return newFeature;
			}
		}
	}
}
