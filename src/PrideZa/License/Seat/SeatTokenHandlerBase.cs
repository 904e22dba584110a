/*
 * Keeps the stored seat token consistent with the signed-in user, this machine and this product
 * version, and reserves or releases seats through the account API. ReserveSeatInternalAsync first
 * calls LoadAndValidateStoredSeatTokenInternalAsync, which runs ValidateToken on the stored V2
 * token. If no valid token comes back, it builds a feature list from the online available features
 * and the configured options, and asks the account API for a new seat. After a token is obtained,
 * it writes license module flags into de.Data, and ClearLicenseModules removes them again.
 * Releasing starts in ReleaseSeatAsync, which uses the cross-process data to decide whether to
 * release. It then calls LoadAndReleaseSeatInternalAsync inside the seat mutex, and that ends in
 * ReleaseSeatInternalAsync. A token is saved to V2 storage only after it has passed ValidateToken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Common;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Exceptions;
using PrideZa.License.Tools;
using PrideZa.Translation;
using PrideZa.SupportCenterConnector;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// Base class for seat reservation handlers.
	/// </summary>
	internal class SeatTokenHandlerBase : UserIdentityReportedBase
	{
		private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.seat.handlerbase", LoggerCreationOptions.LicensingLogger);

		/// <summary>
		/// Lets ValidateToken accept a token up to five minutes before its ValidFrom.
		/// </summary>
		private static readonly TimeSpan tokenValidityStartGracePeriod = TimeSpan.FromMinutes(5);

		/// <summary>
		/// Lets ValidateToken accept a token up to five minutes after its ValidTo.
		/// </summary>
		private static readonly TimeSpan tokenValidityEndGracePeriod = TimeSpan.FromMinutes(5);

		private readonly IAvailableFeaturesCache availableFeaturesCache;

		private readonly IAccountApiWebServiceClient accountApiWebServiceClient;

		private readonly ISeatStorage seatStorage;

		private readonly IConfigurationStorage configurationStorage;

		private readonly IAuthenticationStorage authenticationStorage;

		private readonly IHardwareIdGetter hardwareIdGetter;

		private readonly ICrossProcessCommunication crossProcessCommunication;

		private readonly IJwtSignatureChecker seatTokenSignatureChecker;

		private readonly IAuthenticationInformationProvider authenticationInformationProvider;

		private readonly ITimeProvider timeProvider;

		private readonly PrideZa.License.Tools.IDE de;

		private readonly IProductVersionGetter productVersionGetter;

		public SeatTokenHandlerBase(IAvailableFeaturesCache availableFeaturesCache, IAccountApiWebServiceClient accountApiWebServiceClient, ISeatStorage seatStorage, IConfigurationStorage configurationStorage, IAuthenticationStorage authenticationStorage, IHardwareIdGetter hardwareIdGetter, ICrossProcessCommunication crossProcessCommunication, IJwtSignatureChecker seatTokenSignatureChecker, IAuthenticationInformationProvider authenticationInformationProvider, ITimeProvider timeProvider, PrideZa.License.Tools.IDE de, IProductVersionGetter productVersionGetter)
			: base(de)
		{
			// de goes both to the base constructor and into this field, which SetLicenseModules
			// and ClearLicenseModules use.
			this.availableFeaturesCache = availableFeaturesCache;
			this.accountApiWebServiceClient = accountApiWebServiceClient;
			this.seatStorage = seatStorage;
			this.configurationStorage = configurationStorage;
			this.authenticationStorage = authenticationStorage;
			this.hardwareIdGetter = hardwareIdGetter;
			this.crossProcessCommunication = crossProcessCommunication;
			this.seatTokenSignatureChecker = seatTokenSignatureChecker;
			this.authenticationInformationProvider = authenticationInformationProvider;
			this.timeProvider = timeProvider;
			this.de = de;
			this.productVersionGetter = productVersionGetter;
		}

		/// <summary>
		/// Loads stored seat token. Tries to release the seat if it's an old V1 seat. Clears license modules if seat token is not available. Clears the stored seat token if it is not valid.
		/// </summary>
		protected async Task<SeatToken> LoadAndValidateStoredSeatTokenInternalAsync(CancellationToken cancellationToken)
		{
			// Declared outside the try so the catch blocks can log and release the token that
			// failed validation.
			SeatToken token = null;
			try
			{
				ideaLogger.LogDebug("Loading seat token from storage...");
				// Only a V2 token is validated and reused; a V1 token found below is only
				// released, never returned.
				token = seatStorage.LoadSeatTokenV2();
				if (token == null)
				{
					ideaLogger.LogDebug("Seat token does not exist in the storage.");
					token = seatStorage.LoadSeatTokenV1();
					if (token != null)
					{
						ideaLogger.LogDebug("Releasing seat token V1.");
						try
						{
							// The V1 token is released without validation. When the release
							// succeeds or ends in an invalid-token error, ReleaseSeatInternalAsync
							// also writes null into V2 storage and clears the modules.
							await ReleaseSeatInternalAsync(token, new AnalyticsData(keepSeatReserved: false), cancellationToken);
							// Runs only when the release did not throw, so after a failed
							// migration the V1 token stays stored and the next load tries again.
							seatStorage.ClearSeatTokenV1();
						}
						catch (Exception migrationException)
						{
							ideaLogger.LogInformation("Migration of the V1 seat token failed", migrationException);
						}
					}
					// Reached whenever V2 storage is empty, whether or not a V1 token existed, so
					// no module flags outlive a missing token.
					ClearLicenseModules();
					return null;
				}
				ideaLogger.LogDebug("Loaded seat token '{SeatToken}'.", token.AnonymizedValue);
				// ValidateToken signals every failed check by throwing; the catch blocks below
				// decide between releasing, rethrowing and dropping.
				await ValidateToken(token, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
				return await Task.FromResult(token).ConfigureAwait(continueOnCapturedContext: false);
			}
			catch (InvalidTokenException ite)
			{
				ideaLogger.LogInformation("Seat token '{SeatToken}' validation failed due to invalid token error '{ExceptionMessage}'.", token.AnonymizedValue, ite.Message);
				// Only ReleaseToken recovery (token outside its validity window) contacts the
				// server. DisposeToken failures (signature, user, hardware id) just fall through
				// to the local reset at the end.
				if (ite.RecoveryType == InvalidTokenRecoveryType.ReleaseToken)
				{
					try
					{
						await ReleaseSeatInternalAsync(token, new AnalyticsData(keepSeatReserved: false), cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
					}
					catch (Exception releaseException)
					{
						ideaLogger.LogInformation("Releasing of invalid seat token '{SeatToken}' failed", releaseException, token.AnonymizedValue);
					}
				}
			}
			catch (AppVersionMismatchException te)
			{
				ideaLogger.LogInformation(te.Message);
				// Rethrown before the storage reset below, so on a version mismatch the stored
				// token is kept and the caller sees the exception.
				throw;
			}
			catch (Exception exception)
			{
				// Any other failure, including a storage read error, is logged and treated as
				// having no valid token.
				ideaLogger.LogDebug("Seat token loading and validation failed with error '{ExceptionMessage}'.", exception.Message);
			}
			// Reached only from the non-rethrowing catch blocks; it empties V2 storage but does
			// not clear the module flags.
			seatStorage.SaveSeatTokenV2(null);
			ideaLogger.LogInformation("No valid seat token.");
			return null;
		}

		/// <summary>
		/// Validates seat token received from cloud API and saves it in the cache file V2.
		/// </summary>
		protected async Task CheckAndSaveSeatTokenObtainedFromCloud(SeatToken seatToken, CancellationToken cancellationToken)
		{
			// Validation runs before saving, so a token that fails any check is never stored and
			// the exception goes to the caller.
			await ValidateToken(seatToken, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
			ideaLogger.LogDebug("Storing new seat token '{SeatToken}'.", seatToken.AnonymizedValue);
			seatStorage.SaveSeatTokenV2(seatToken);
		}

		/// <summary>
		/// Validates seat token
		/// </summary>
		/// <param name="seatToken">Seat token to be validated</param>
		/// <exception cref="T:PrideZa.License.Tools.InvalidTokenException">Seat token is not valid</exception>
		/// <exception cref="T:PrideZa.License.Exceptions.AppVersionMismatchException">Seat token app version differs from actual application app version</exception>
		protected async Task ValidateToken(SeatToken seatToken, CancellationToken cancellationToken)
		{
			// The signature is checked first, so no claim of an unsigned or tampered token is
			// trusted by the later checks.
			seatTokenSignatureChecker.EnsureSeatTokenIsTrusted(seatToken);
			AuthenticatedUserInformation authUserInfo = authenticationInformationProvider.GetAuthenticatedUserInformation();
			if (authUserInfo == null)
			{
				ideaLogger.LogDebug("The user is not authenticated, cannot validate the token user.");
				// Without an authenticated user the token's user cannot be compared, so the token
				// is dropped locally (DisposeToken).
				throw new InvalidTokenException("Not authenticated", InvalidTokenRecoveryType.DisposeToken, seatToken);
			}
			if (seatToken.UserAccountId != authUserInfo.UserAccountId)
			{
				ideaLogger.LogDebug("User id value '{UserAccountId}' of the token '{SeatToken}' does not match currently authenticated user id '{OtherUserAccountId}'.", seatToken.UserAccountId, seatToken.AnonymizedValue, authUserInfo.UserAccountId);
				throw new InvalidTokenException("Invalid user", InvalidTokenRecoveryType.DisposeToken, seatToken);
			}
			string hardwareId = await hardwareIdGetter.GetHardwareIdAsync().ConfigureAwait(continueOnCapturedContext: false);
			if (seatToken.HardwareId != hardwareId)
			{
				ideaLogger.LogDebug("HW id value '{HardwareId}' of the token '{SeatToken}' does not match machine id '{OtherHardwareId}'.", seatToken.HardwareId, seatToken.AnonymizedValue, hardwareId);
				throw new InvalidTokenException("Invalid HW", InvalidTokenRecoveryType.DisposeToken, seatToken);
			}
			DateTime now = timeProvider.UtcNow;
			// Example: with ValidFrom 10:00, a clock reading of 09:56 passes, but 09:54 fails with
			// ReleaseToken recovery and the invalid computer date message.
			if (now < seatToken.ValidFrom - tokenValidityStartGracePeriod)
			{
				ideaLogger.LogDebug("Validity of the token '{SeatToken}' has not started yet. utc now = '{Now}', token valid from '{ValidFrom}'.", seatToken.AnonymizedValue, now, seatToken.ValidFrom);
				throw new InvalidTokenException(Resources.InvalidComputerDate, InvalidTokenRecoveryType.ReleaseToken, seatToken);
			}
			// Example: with ValidTo 12:00, 12:04 still passes, while 12:06 fails as an expired
			// reservation with ReleaseToken recovery.
			if (seatToken.ValidTo + tokenValidityEndGracePeriod < now)
			{
				ideaLogger.LogDebug("Validity of the token '{SeatToken}' has expired. utc now = '{Now}', token valid to '{ValidTo}'.", seatToken.AnonymizedValue, now, seatToken.ValidTo);
				throw new InvalidTokenException(Resources.SeatReservationExpired, InvalidTokenRecoveryType.ReleaseToken, seatToken);
			}
			// The current major version maps to one FeatureId, and the token must list it among
			// its reserved features. A mismatch throws AppVersionMismatchException rather than
			// InvalidTokenException.
			FeatureId currentVersionFeatureId = ProductVersionToFeatureMapper.GetCurrentVersionFeatureId(productVersionGetter.ProductMajorVersion);
			if (!seatToken.ReservedFeatures.Contains(currentVersionFeatureId))
			{
				ideaLogger.LogDebug("Invalid application version, user is trying to open the application with version '{Version}' which isn't active in their License.", currentVersionFeatureId);
				// The resource text holds the placeholder {__currentVersionFeatureId__}, which is
				// replaced with the feature id's name.
				throw new AppVersionMismatchException(Resources.AppVersionMismatchMessage.Replace("{__currentVersionFeatureId__}", currentVersionFeatureId.ToString()))
				{
					SupportCentrumTags = new List<SupportCenterTag> { SupportCenterTags.Licensing, SupportCenterTags.LicenseAppVersion }
				};
			}
		}

		/// <summary>
		/// Loads seat token from storage, validates the token, if exists and the token is valid. Obtains available features and configured features. Checks if application can be started. 
		/// Reserves seat token from cloud API, if required. Sets license modules. Sets data exchange values.
		/// </summary>
		protected async Task<ISeatReservation> ReserveSeatInternalAsync(FeatureId[] checkedFeatures, CancellationToken cancellationToken, EmbeddedOperationMode embeddedOperationMode)
		{
			// Returns null when storage is empty or the stored token failed validation; a version
			// mismatch propagates from here.
			SeatToken resultToken = await LoadAndValidateStoredSeatTokenInternalAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
			if (resultToken != null)
			{
				ideaLogger.LogDebug("Seat reservation has already been done with features {@Features}", resultToken.ReservedFeatures);
				// A reused token must still cover one of checkedFeatures. If it does not,
				// ApplicationNotAuthorizedException is thrown and no new reservation is tried.
				EnsureApplicationIsAuthorized(resultToken.ReservedFeatures.ConvertToFeaturesList(), checkedFeatures);
				ideaLogger.LogDebug("The application is authotized to run with already reserved features.");
			}
			else
			{
				ideaLogger.LogDebug("Seat reservation has not been done yet.");
				IAvailableFeaturesCache availableFeaturesCache = this.availableFeaturesCache;
				string hardwareId = await hardwareIdGetter.GetHardwareIdAsync().ConfigureAwait(continueOnCapturedContext: false);
				// The online list depends on this machine's hardware id, which is also sent with
				// the reservation below.
				List<IFeature> availableFeatures = await availableFeaturesCache.GetAvailableFeaturesOnlineAsync(hardwareId, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
				ideaLogger.LogDebug("Obtained {Count} available features {@Features}", availableFeatures.Count, availableFeatures.Select((IFeature f) => f.Id.ToString()).ToList());
				IConfigurationOptionsV2 configuredOptions = configurationStorage.LoadConfigurationOptions();
				FeatureId currentVersionFeature = ProductVersionToFeatureMapper.GetCurrentVersionFeatureId(productVersionGetter.ProductMajorVersion);
				// Products and editions are kept only if configured as requested, every region
				// limitation is kept, and only the version feature for the current major version
				// is kept. Example: versions for majors 22 and 23 are available while running 23,
				// so only the 23 feature is kept. Any other feature type throws
				// NotImplementedException.
				List<IFeature> licenseTypeAndRegionsToBeReserved = availableFeatures.Where((IFeature f) => f.Type switch
				{
					FeatureType.LicenseProduct => configuredOptions.GetFeatureRequestedStatus(f.Id), 
					FeatureType.LicenseEdition => configuredOptions.GetFeatureRequestedStatus(f.Id), 
					FeatureType.RegionLimitation => true, 
					FeatureType.ProductVersion => f.Id == currentVersionFeature, 
					_ => throw new NotImplementedException($"Unsupported feature type {f.Type}."), 
				}).ToList();
				ideaLogger.LogDebug("{Count} features to be reserved {@Features}", licenseTypeAndRegionsToBeReserved.Count, string.Join(", ", licenseTypeAndRegionsToBeReserved.Select((IFeature f) => f.Id.ToString())));
				// Region and version features alone cannot make a reservation; at least one
				// selected product or edition is required, else WrongConfigurationException is
				// thrown with the license button shown.
				if (licenseTypeAndRegionsToBeReserved.Where((IFeature f) => f.Type == FeatureType.LicenseProduct || f.Type == FeatureType.LicenseEdition).Count() == 0)
				{
					throw new WrongConfigurationException(Resources.LicenseErrorNoProductsConfigured)
					{
						SupportCentrumTags = new List<SupportCenterTag> { SupportCenterTags.Licensing },
						ShowLicenseButton = true
					};
				}
				// Authorization is checked against the local selection before calling the server,
				// so a request that cannot be satisfied reserves no seat.
				EnsureApplicationIsAuthorized(licenseTypeAndRegionsToBeReserved, checkedFeatures);
				ideaLogger.LogDebug("The application is authotized to run with configured features.");
				// The hardware id is read again here, and the configured KeepSeatReserved option
				// travels with the reservation as analytics data.
				resultToken = await accountApiWebServiceClient.ReserveSeatAsync(licenseTypeAndRegionsToBeReserved, productVersionGetter.ProductMajorVersion, await hardwareIdGetter.GetHardwareIdAsync().ConfigureAwait(continueOnCapturedContext: false), new AnalyticsData(configuredOptions.KeepSeatReserved), cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
				// The server token goes through the same ValidateToken checks. If it fails, it is
				// not saved and the exception ends this method before any module flags are set.
				await CheckAndSaveSeatTokenObtainedFromCloud(resultToken, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
			}
			SeatReservation seatReservation = new SeatReservation(new SeatStatus(resultToken), this, embeddedOperationMode);
			SetLicenseModules(resultToken);
			// The user name and access token are set only when both the stored status and its user
			// information exist; otherwise both values are set to null.
			AuthenticatedUserStatus authenticatedUserStatus = authenticationStorage.LoadAuthenticatedUserStatus();
			if (authenticatedUserStatus != null && authenticatedUserStatus.UserInformation != null)
			{
				SetDataExchangeValues(authenticatedUserStatus.UserInformation.Username, authenticatedUserStatus.AccessToken);
			}
			else
			{
				SetDataExchangeValues(null, null);
			}
			return seatReservation;
		}

		/// <summary>
		/// Releases seat token and deletes the stored seat token to reset the license state.
		/// Invalid token errors are only reported to log.
		/// </summary>
		protected async Task ReleaseSeatInternalAsync(SeatToken seatToken, AnalyticsData analyticsData, CancellationToken cancellationToken)
		{
			// A null token means nothing to release, and storage and module flags are left
			// untouched.
			if (seatToken != null)
			{
				try
				{
					ideaLogger.LogDebug("Releasing seat reservation '{SeatToken}'...", seatToken.Id);
					await accountApiWebServiceClient.ReleaseSeatAsync(seatToken, analyticsData, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
					ideaLogger.LogDebug("Seat '{SeatToken}' released successfully.", seatToken.AnonymizedValue);
				}
				catch (InvalidTokenException exception)
				{
					// An invalid-token error from the server is only logged, and execution
					// continues to the local cleanup below.
					ideaLogger.LogInformation("Releasing the seat reservation '{SeatToken}' failed due to invalid token error '{ExceptionMessage}'.", seatToken.AnonymizedValue, exception.Message);
				}
				catch (Exception ex)
				{
					ideaLogger.LogInformation("Releasing the seat reservation '{SeatToken}' failed with error '{ExceptionMessage}'.", seatToken.AnonymizedValue, ex.Message);
					// Any other error is rethrown before the cleanup, so the stored token and
					// module flags stay in place.
					throw;
				}
				// After a release, or a release rejected as invalid, the V2 token and module flags
				// are removed, and the broadcast tells other processes the license changed.
				DeleteSeatTokenAndClearLicenseModules();
				crossProcessCommunication.SendLicenseChangedBroadCast();
			}
			else
			{
				ideaLogger.LogDebug("Seat reservation is no longer valid, skipping the seat release.");
			}
		}

		/// <summary>
		/// Local cleanup only: no server call, no broadcast and no V1 handling.
		/// </summary>
		public void DeleteSeatTokenAndClearLicenseModules()
		{
			seatStorage.SaveSeatTokenV2(null);
			ClearLicenseModules();
		}

		/// <summary>
		/// Crossprocess communication with other running applications. Releases seat token and deletes the stored seat token to reset the license state.
		/// </summary>
		public async Task ReleaseSeatAsync(ISeatStatus seatStatus, bool releaseForAllApps, EmbeddedOperationMode embeddedOperationMode)
		{
			ideaLogger.LogDebug("Releasing seat...");
			// Read before entering the cross-process callback, so the KeepSeatReserved decision
			// below uses this snapshot.
			IConfigurationOptionsV2 configuredOptions = configurationStorage.LoadConfigurationOptions();
			await crossProcessCommunication.CommunicateAsync(async delegate(ICrossProcessCommunicationData communicationData)
			{
				// This process is marked unregistered before the other registered processes are
				// examined.
				communicationData.ThisProcessIsRegistered = false;
				var (otherProcessNames, applicationCount) = communicationData.GetOtherRegisteredProcessNamesByType();
				// With no other processes listed, the seat is released when releaseForAllApps is
				// set. It is also released when the application count is zero and KeepSeatReserved
				// is off. Example: applicationCount 2 and releaseForAllApps false keeps the seat.
				int count = otherProcessNames.Count();
				if (count == 0)
				{
					bool release = false;
					if (applicationCount == 0)
					{
						ideaLogger.LogDebug("No other processes are running.");
						if (releaseForAllApps)
						{
							release = true;
						}
						else if (configuredOptions.KeepSeatReserved)
						{
							ideaLogger.LogDebug("Keep the seat reserved is active, leaving seat reserved.");
						}
						else
						{
							ideaLogger.LogDebug("Keep the seat reserved is not active.");
							release = true;
						}
					}
					else
					{
						ideaLogger.LogDebug("{Count} PrideZa applications are running.", applicationCount);
						if (releaseForAllApps)
						{
							release = true;
						}
					}
					if (release)
					{
						await LoadAndReleaseSeatInternalAsync(CancellationToken.None, embeddedOperationMode).ConfigureAwait(continueOnCapturedContext: false);
					}
				}
				else
				{
					// Other listed processes always block the release; when releaseForAllApps is
					// requested, the blocking process names are reported through an exception
					// instead of silently skipping.
					ideaLogger.LogDebug("{Count} PrideZa applications and {OtherProcessesCount} other processes are running, skipping the seat release.", applicationCount, count);
					if (releaseForAllApps)
					{
						throw new SignOutFailedBecauseOfRunningProcessesException(otherProcessNames)
						{
							SupportCentrumTags = new List<SupportCenterTag> { SupportCenterTags.Licensing }
						};
					}
				}
			}, embeddedOperationMode == EmbeddedOperationMode.StandaloneMode).ConfigureAwait(continueOnCapturedContext: false);
		}

		protected async Task LoadAndReleaseSeatInternalAsync(CancellationToken cancellationToken, EmbeddedOperationMode embeddedOperationMode)
		{
			// Load and release run together inside WithSeatMutexAsync. If the stored token fails
			// validation with ReleaseToken recovery, the load step already releases it and returns
			// null, so the release call then only logs.
			await crossProcessCommunication.WithSeatMutexAsync(async delegate
			{
				SeatToken seatToken = await LoadAndValidateStoredSeatTokenInternalAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
				await ReleaseSeatInternalAsync(seatToken, new AnalyticsData(keepSeatReserved: false), cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
			}, embeddedOperationMode == EmbeddedOperationMode.StandaloneMode).ConfigureAwait(continueOnCapturedContext: false);
		}

		/// <summary>
		/// Succeeds when at least one seat feature id appears in checkedFeatures. Example: seat
		/// [Basic, RegionX] and checked [Basic] passes, while checked [Trial] throws. An empty seat
		/// list or an empty checkedFeatures always throws.
		/// </summary>
		protected void EnsureApplicationIsAuthorized(List<IFeature> seatFeatures, FeatureId[] checkedFeatures)
		{
			if (!seatFeatures.Where(delegate(IFeature f)
			{
				bool satisfies = checkedFeatures.Contains(f.Id);
				if (satisfies)
				{
					ideaLogger.LogDebug("Feature {FeatureId} satisfies the application request.", f.Id);
				}
				return satisfies;
			}).Any())
			{
				ideaLogger.LogDebug("The application demand {CheckedFeatures} is not satisfied with seat reserved features {@Features}.", checkedFeatures, seatFeatures.Select((IFeature f) => f.Id).ToList());
				throw new ApplicationNotAuthorizedException(Resources.LicenseErrorApplicationNotAuthorized)
				{
					SupportCentrumTags = new List<SupportCenterTag> { SupportCenterTags.Licensing, SupportCenterTags.LicenseAppNotAllowed }
				};
			}
		}

		/// <summary>
		/// Each reserved feature's modules are flagged in de.Data, and Basic, Trial and Edu also
		/// set the edition tag. The loop overwrites the edition, so the last matching feature wins,
		/// while isTrial stays true once set. Example: [Trial, Edu] gives edition Education and
		/// value 2.
		/// </summary>
		protected void SetLicenseModules(SeatToken seatToken)
		{
			bool isTrial = false;
			string licenseEdition = Constants.IdeaLicenseEditionTypePaid;
			foreach (FeatureId feature in seatToken.ReservedFeatures)
			{
				try
				{
					// Parsing is guarded per feature, so one unparsable id skips only its modules
					// and the edition switch still runs for it.
					IFeature licFeature = new Feature(feature);
					foreach (int licenseModule in licFeature.Modules)
					{
						// Key is 1000 plus the module number. Example: module 5 writes 1u at key
						// 1005.
						de.Data[GetInt(() => 1000) + licenseModule] = 1u;
					}
				}
				catch (Exception ex)
				{
					ideaLogger.LogDebug("Parsing of the feature id {FeatureId} failed", ex, feature);
				}
				switch (feature)
				{
				case FeatureId.Basic:
					licenseEdition = Constants.IdeaLicenseEditionTypeBasic;
					break;
				case FeatureId.Trial:
					de.Data[GetInt(() => 874)] = true;
					licenseEdition = Constants.IdeaLicenseEditionTypeTrial;
					isTrial = true;
					break;
				case FeatureId.Edu:
					de.Data[GetInt(() => 875)] = true;
					licenseEdition = Constants.IdeaLicenseEditionTypeEducation;
					break;
				}
			}
			// 2 when any reserved feature was Trial, otherwise 1.
			de.Data[GetInt(() => 860)] = isTrial ? 2 : 1;
			IdeaDiagnostics.SetGlobalScopeTag(Constants.IdeaLicenseEditionSentryTagName, licenseEdition);
		}

		protected void ClearLicenseModules()
		{
			// Removes keys 1001 through 1060 inclusive, the keys SetLicenseModules writes for
			// modules 1 to 60, and resets the edition diagnostics tag to null.
			int i = GetInt(() => 1001);
			while (i <= GetInt(() => 1060))
			{
				de.Data.Remove(i);
				i++;
			}
			IdeaDiagnostics.SetGlobalScopeTag(Constants.IdeaLicenseEditionSentryTagName, null);
		}

		/// <summary>
		/// Invokes the delegate once and returns its value; every call here passes a lambda
		/// returning a constant.
		/// </summary>
		protected static int GetInt(Func<int> source)
		{
			return source();
		}
	}
}
