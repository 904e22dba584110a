/*
 * Builds the license features a client may request by combining a feature cache keyed by hardware
 * id, the user's seat statuses from a web service, and a locally configured allow-list.
 * GetAvailableFeaturesAsync reads the configuration options and hands them to
 * LoadRequestedFeaturesAsync. That method gathers the hardware id, the cached features and the
 * seat statuses, keeps features of the default type or LicenseEdition, and wraps each in a
 * RequestedFeature keyed by FeatureId. The same dependencies also go to the SeatLicenseManager
 * base constructor.
 */
namespace Licensing
{
	using System;
	using System.Collections.Generic;
	using PrideZa.Diagnostics;
	using PrideZa.License.Auth;
	using PrideZa.License.Seat;
	using PrideZa.License.Tools;
	using PrideZa.Common;
	using System.Linq;

	/// <inheritdoc />
	internal class RequestedFeaturesProvider: SeatLicenseManager, IRequestedFeaturesConfigurator
	{
		private readonly IAvailableFeaturesCache availableFeaturesCache;

		private readonly IConfigurationStorage configurationStorage;

		private readonly ICrossProcessCommunication crossProcessComm;

		private readonly IHardwareIdGetter hardwareIdGetter;

		private readonly IAuthenticationInformationProvider authenticationInformationProvider;

		private IIdeaLogger logger = LoggerFactory.CreateAppLogger<RequestedFeaturesProvider>();

		private readonly IAccountApiWebServiceClient webRepository;

		private Dictionary<FeatureId, IRequestedFeature> availableFeatures = new Dictionary<FeatureId, IRequestedFeature>();


		public RequestedFeaturesProvider(
			IAccountApiWebServiceClient webRepository,
			IAvailableFeaturesCache availableFeaturesCache, 
			ISeatStorage seatStorage, 
			IAuthenticationStorage authenticationStorage,
			IHardwareIdGetter hardwareIdGetter,
			ICrossProcessCommunication crossProcessComm,
			IJwtSignatureChecker jwtSignatureChecker,
			IConfigurationStorage configurationStorage,
			IAuthenticationInformationProvider authenticationInformationProvider,
			ITimeProvider timeProvider,
			IDE ide,
			IProductVersionGetter productVersionGetter) 
			: base(availableFeaturesCache, webRepository, seatStorage, configurationStorage, authenticationStorage, hardwareIdGetter, crossProcessComm, jwtSignatureChecker, authenticationInformationProvider, timeProvider, ide, productVersionGetter)
		{
			this.logger.Debug("RequestedFeaturesProvider created");
			// These fields keep references to dependencies also passed to the base class, so this
			// class can call them directly.
			this.availableFeaturesCache = availableFeaturesCache;
			this.configurationStorage = configurationStorage;
			this.crossProcessComm = crossProcessComm;
			this.hardwareIdGetter = hardwareIdGetter;
			this.authenticationInformationProvider = authenticationInformationProvider;
			this.webRepository = webRepository;

        }

		#region Public API

		/// <inheritdoc />
		public async System.Threading.Tasks.Task<Dictionary<FeatureId, IRequestedFeature>> GetAvailableFeaturesAsync(bool forceUpdateFromWeb, System.Threading.CancellationToken cancellationToken)
		{
			// The options supply FeaturesToLoadFromLicense, which sets each feature's
			// isAllowedLocally flag.
			IConfigurationOptionsV2 configurationOptions = this.configurationStorage.GetConfigurationOptions();

			return await this.LoadRequestedFeaturesAsync(configurationOptions, forceUpdateFromWeb, cancellationToken).ConfigureAwait(false);
		}

		/// <inheritdoc />
		public async System.Threading.Tasks.Task<List<IFeatureSeatStatus>> GetAllAvailableSeatStatus()
		{
			// The UserId from these claims is the only key used for the seat lookup below.
			var userInfo = this.authenticationInformationProvider.GetUserClaimsOrDefault();

			var seatStatuses = await this.webRepository.GetUserLicensesWithRestrictionInfoAsync(userInfo.UserId).ConfigureAwait(false);

			return seatStatuses;
		}

		/// <summary>
		/// Evaluates the configuration asynchronous.
		/// </summary>
		/// <param name="options">The configuration options.</param>
		/// <param name="forceUpdateFromWeb">if set to <c>true</c> [force update from web].</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns></returns>
		public async System.Threading.Tasks.Task<Dictionary<FeatureId, IRequestedFeature>> LoadRequestedFeaturesAsync(
			IConfigurationOptionsV2 options,
			bool forceUpdateFromWeb,
			System.Threading.CancellationToken cancellationToken)
		{
			this.logger.Debug($"EvaluateConfiguration +");

			string hardwareId = await this.hardwareIdGetter.GetHardwareIdAsync().ConfigureAwait(false);

			var allAvailableFeatures = await this.availableFeaturesCache.GetAllFeaturesAsync(hardwareId, forceUpdateFromWeb, cancellationToken).ConfigureAwait(false);

			// Seat statuses are fetched once per evaluation and then scanned linearly for each
			// feature.
			List<IFeatureSeatStatus> seatStatuses = await this.GetAllAvailableSeatStatus().ConfigureAwait(false);

			this.logger.Info($"EvaluateConfiguration(): Evaluating {allAvailableFeatures.Count} features: {string.Join(", ", allAvailableFeatures.Select(x => x.FeatureId))}");

			var requestedFeatures = allAvailableFeatures
				.Where(availableFeature => availableFeature.FeatureType == default(FeatureType) || availableFeature.FeatureType == FeatureType.LicenseEdition)
				.Select(
				feature =>
				{
					// A feature missing from FeaturesToLoadFromLicense is still returned, only
					// with isAllowedLocally set to false.
					var isAllowedLocally = options.FeaturesToLoadFromLicense.Contains(feature.FeatureId);

					// Seat statuses hold FeatureId as a string, so the match uses
					// FeatureId.ToString(). The first match wins, and with no match the default
					// value is used. For example, a status {X, Quantity 5, Owned 2} for feature X
					// gives all=5 and owned=2.
					var all = seatStatuses.Where(q => q.FeatureId == feature.FeatureId.ToString()).Select(q => q.Quantity).FirstOrDefault();
					var owned = seatStatuses.Where(q => q.FeatureId == feature.FeatureId.ToString()).Select(q => q.Owned).FirstOrDefault();

					if (isAllowedLocally)
					{
						// The Select is deferred, so these debug lines are written during
						// ToDictionary, after the Info line above.
						this.logger.Debug($"EvaluateConfiguration(): Creating for {feature.FeatureId}: Owned={owned}, All={all}");
					}

					// The second constructor argument is always true here.
					IRequestedFeature requestedFeature = new RequestedFeature(feature, true, isAllowedLocally, all, owned);

					return requestedFeature;
				});
			// ToDictionary throws ArgumentException if two filtered features share a FeatureId.
			var retVal = requestedFeatures.ToDictionary(x => x.FeatureId);
			
			this.logger.Info($"EvaluateConfiguration(): Evaluated {retVal.Count} features: {string.Join(", ", retVal.Select(x => x.Key))}");

			return retVal;
		}
		#endregion Public API
	}
}
