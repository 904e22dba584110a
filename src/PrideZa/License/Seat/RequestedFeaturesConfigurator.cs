/*
 * Builds the set of floating-product and license-edition features the user can request, keyed by
 * feature id. GetAvailableFeaturesAsync loads the stored configuration options and passes them to
 * GetAvailableFeaturesInternalAsync. That method gets the feature list from the available-features
 * cache for this machine's hardware id. It then gets per-feature seat counts from the account API
 * for the signed-in user's license. Each kept feature becomes a RequestedFeature whose requested
 * flag comes from the configuration options.
 */
using PrideZa.Common;
using PrideZa.License.Auth;
using PrideZa.License.Tools;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Diagnostics;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// Implementation of the IRequestedFeaturesConfigurator that talks with the Account API.
	/// </summary>
	internal class RequestedFeaturesConfigurator : SeatTokenHandlerBase, IRequestedFeaturesConfigurator
	{
		/// <summary>
		/// These dependencies are also passed to the base constructor; this class keeps its own
		/// copies for the feature and seat-status lookups below.
		/// </summary>
		private readonly IAvailableFeaturesCache availableFeaturesCache;
		private readonly IConfigurationStorage configurationStorage;
		private readonly ICrossProcessCommunication crossProcessCommunication;
		private readonly IHardwareIdGetter hardwareIdGetter;
		private readonly IAuthenticationInformationProvider authenticationInformationProvider;
		private readonly IAccountApiWebServiceClient accountApiWebServiceClient;

		private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.seat.reqfconfigurator");

		private Dictionary<FeatureId, IRequestedFeature> features = new Dictionary<FeatureId, IRequestedFeature>();

		public RequestedFeaturesConfigurator(IAccountApiWebServiceClient accountApiWebServiceClient, IAvailableFeaturesCache availableFeaturesCache, ISeatStorage seatStorage, IAuthenticationStorage authenticationStorage, IHardwareIdGetter hardwareIdGetter, ICrossProcessCommunication crossProcessCommunication, IJwtSignatureChecker seatTokenSignatureChecker, IConfigurationStorage configurationStorage, IAuthenticationInformationProvider authenticationInformationProvider, ITimeProvider timeProvider, IDE de, IProductVersionGetter productVersionGetter)
			: base(availableFeaturesCache, accountApiWebServiceClient, seatStorage, configurationStorage, authenticationStorage, hardwareIdGetter, crossProcessCommunication, seatTokenSignatureChecker, authenticationInformationProvider, timeProvider, de, productVersionGetter)
		{
			ideaLogger.LogDebug("Creating requested features configurator.");

			this.availableFeaturesCache = availableFeaturesCache;
			this.configurationStorage = configurationStorage;
			this.crossProcessCommunication = crossProcessCommunication;
			this.hardwareIdGetter = hardwareIdGetter;
			this.authenticationInformationProvider = authenticationInformationProvider;
			this.accountApiWebServiceClient = accountApiWebServiceClient;
		}


		public async Task<Dictionary<FeatureId, IRequestedFeature>> GetAvailableFeaturesAsync(bool forceUpdateFromWeb, CancellationToken cancellationToken)
		{
			IConfigurationOptionsV2 configurationOptions = this.configurationStorage.LoadConfigurationOptions();

			return await GetAvailableFeaturesInternalAsync(configurationOptions, forceUpdateFromWeb, cancellationToken).ConfigureAwait(false);

		}

		/// <summary>
		/// Uses the LicenseId of the currently authenticated user, so the result reflects that
		/// user's license rather than the machine.
		/// </summary>
		public async Task<List<IFeatureSeatStatus>?> GetAllAvailableSeatStatus()
		{
			AuthenticatedUserInformation authenticatedUserInformation = this.authenticationInformationProvider.GetAuthenticatedUserInformation();

			return await this.accountApiWebServiceClient.GetAllAvailableFeaturesSeatStatus(authenticatedUserInformation.LicenseId).ConfigureAwait(false);
		}

		public async Task<Dictionary<FeatureId, IRequestedFeature>> GetAvailableFeaturesInternalAsync(IConfigurationOptionsV2 configurationOptions, bool forceUpdateFromWeb, CancellationToken cancellationToken)
		{
			ideaLogger.LogDebug("Getting the available floating features from cache (or web, if not available).");

			// The hardware id is awaited first because the cache lookup is keyed by it;
			// forceUpdateFromWeb is passed on to the cache unchanged.
			List<IFeature> availableFeatures = await this.availableFeaturesCache.GetAvailableFeaturesAsync(await this.hardwareIdGetter.GetHardwareIdAsync().ConfigureAwait(false), forceUpdateFromWeb, cancellationToken).ConfigureAwait(false);
			List<IFeatureSeatStatus>? availableFeaturesSeatStaus = await GetAllAvailableSeatStatus().ConfigureAwait(false);
			ideaLogger.LogTrace($"There are {availableFeatures.Count} available features '{string.Join(", ", availableFeatures.Select((feature) => feature.Id))}'.");
			var mapped = availableFeatures
			   .Where((feature) => feature.Type == FeatureType.FloatingProduct || feature.Type == FeatureType.LicenseEdition)
			   .Select((feature) =>
			   {
				   // The requested flag comes from locally stored options, not from the server.
				   bool requested = configurationOptions.GetFeatureRequestedStatus(feature.Id);
				   // Seat statuses are matched by comparing their string Id with
				   // feature.Id.ToString(); when no status matches, FirstOrDefault yields 0, so
				   // such a feature shows 0 maximum and 0 used seats.
				   int maxSeatNumber = availableFeaturesSeatStaus.Where(x => x.Id == feature.Id.ToString()).Select(x => x.MaxActivations).FirstOrDefault();
				   int currentlyUsedSeatNumber = availableFeaturesSeatStaus.Where(x => x.Id == feature.Id.ToString()).Select(x => x.CurrentActivations).FirstOrDefault();

					if (requested)
				   {
					   // If the feature is requested and has seats, write that down
					   ideaLogger.LogDebug($"A feature with id {feature.Id} has {currentlyUsedSeatNumber} seats used and {maxSeatNumber} maximum available seats.");
				   }

				   // Available is always true here because every entry comes from the
				   // available-features list.
				   return (IRequestedFeature)new RequestedFeature(feature, true, requested, maxSeatNumber, currentlyUsedSeatNumber);
			   })
			   .ToDictionary((feature) => feature.Id);

			ideaLogger.LogTrace($"There are {mapped.Count} available floating features '{string.Join(", ", mapped.Select((feature) => feature.Key))}'.");
			return mapped;
		}
	}
}
