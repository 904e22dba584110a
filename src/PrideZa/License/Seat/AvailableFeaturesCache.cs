/*
 * Serves the list of features available for a hardware id. It reads the local cache first and
 * calls the web service only when the cache yields null, then writes each successful web result
 * back to the cache. A forced update skips the cache read but still refreshes the stored copy.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Common;
using PrideZa.Diagnostics;

namespace PrideZa.License.Seat
{
	/// <inheritdoc/>
	internal class AvailableFeaturesCache : IAvailableFeaturesCache
	{
		public AvailableFeaturesCache(IAvailableFeaturesCacheStorage availableFeaturesCacheStorage, IAccountApiWebServiceClient accountApiWebServiceClient)
		{
			this.availableFeaturesCacheStorage = availableFeaturesCacheStorage;
			this.accountApiWebServiceClient = accountApiWebServiceClient;
		}

		public async Task<List<IFeature>> GetAvailableFeaturesCachedAsync(string hardwareId, CancellationToken cancellationToken)
		{
			ideaLogger.LogDebug("Getting available features from cache...");

			List<IFeature> availableFeaturesCached = availableFeaturesCacheStorage.LoadAvailableFeatures();

			// Null is the only miss; an empty cached list is returned as is, without a web call.
			if (availableFeaturesCached != null)
			{
				return availableFeaturesCached;
			}

			return await GetAvailableFeaturesOnlineAsync(hardwareId, cancellationToken).ConfigureAwait(false);
		}

		public async Task<List<IFeature>> GetAvailableFeaturesOnlineAsync(string hardwareId, CancellationToken cancellationToken)
		{
			ideaLogger.LogDebug("Getting available features from web...");
			List<IFeature> availableFeatures = await accountApiWebServiceClient.GetAvailableFeaturesAsync(hardwareId, cancellationToken).ConfigureAwait(false);

			// Stored only after the web call succeeds; if that call throws, the old cache stays
			// untouched.
			availableFeaturesCacheStorage.StoreAvailableFeatures(availableFeatures);

			return availableFeatures;
		}

		/// <summary>
		/// Picks one of the two paths above based on forceUpdateFromWeb.
		/// </summary>
		public async Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, bool forceUpdateFromWeb, CancellationToken cancellationToken)
		{
			if (forceUpdateFromWeb)
			{
				return await GetAvailableFeaturesOnlineAsync(hardwareId, cancellationToken).ConfigureAwait(false);
			} 

			return await GetAvailableFeaturesCachedAsync(hardwareId, cancellationToken).ConfigureAwait(false);
		}

		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.seat.featurescache");

		private readonly IAvailableFeaturesCacheStorage availableFeaturesCacheStorage;

		private readonly IAccountApiWebServiceClient accountApiWebServiceClient;
	}
}
