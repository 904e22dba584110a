/*
 * Obtains, checks, stores and gives up licence seat tokens for the running application. A
 * reservation first tries the stored token through GetSeatTokenAsync, which validates it with
 * ValidateTokenAsync and clears storage when it fails. Without a stored token, it filters the
 * account service's available features by configuration and product version, then asks the service
 * for a new token, which ReleaseTokenAsync validates before storing. Seat release runs through
 * UpdateSeatStatusAsync and VerifySignOutAsync across processes and ends in SendAnalyticsAsync,
 * which clears the stored token and edition markers and notifies other processes.
 * LogLicenseEdition and LogSentryTags set and clear edition entries in the IDE feature table and
 * in an environment variable.
 */
namespace Licensing
{
	using PrideZa.Common;
	using PrideZa.Diagnostics;
	using PrideZa.License.Auth;
	using PrideZa.License.Exceptions;
	using PrideZa.License.Seat;
	using PrideZa.License.Tools;
	using PrideZa.SupportCenterConnector;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// The class is responsible for obtaining seats.
	/// </summary>
	internal class SeatLicenseManager : LicenseValidatorBase
	{
		/// <summary>
		/// Shared by all instances; every path in the class writes its diagnostics here.
		/// </summary>
		private static readonly IIdeaLogger logger = IdeaLogManager.CreateLogger(typeof(SeatLicenseManager).FullName, LoggerCreationOptions.SharedFigure);

		/// <summary>
		/// Used only as grace after ValidTo: a token still passes for five minutes after it
		/// expires.
		/// </summary>
		private static readonly TimeSpan OneTryTimeSpan = TimeSpan.FromMinutes(5);
		/// <summary>
		/// Used only as grace before ValidFrom: a token is accepted up to five minutes before it
		/// becomes valid, which tolerates clock skew between this machine and the issuer.
		/// </summary>
		private static readonly TimeSpan AbortTimeSpan = TimeSpan.FromMinutes(5);

		private readonly IAvailableFeaturesCache availableFeaturesCache;
		private readonly IAccountApiWebServiceClient accountWebServiceCommunicator;
		private readonly ISeatStorage seatStorage;
		/// <summary>
		/// Supplies the configuration options, such as the enabled features and KeepSeatReserved.
		/// </summary>
		private readonly IConfigurationStorage processStorage;
		/// <summary>
		/// Supplies the authenticated user status whose access and licence tokens are passed to
		/// ValidateToken after a reservation.
		/// </summary>
		private readonly IAuthenticationStorage seatIdStorage;
		private readonly IHardwareIdGetter hardwareIdGetter;
		/// <summary>
		/// Coordinates with other running processes of the application: a synchronized execution, a
		/// broadcast to all processes and the signed-out notification.
		/// </summary>
		private readonly ICrossProcessCommunication crossProcessCommunication;
		private readonly IJwtSignatureChecker jwtSignatureChecker;
		private readonly IAuthenticationInformationProvider authenticationInformationProvider;
		private readonly ITimeProvider timeProvider;
		private readonly IDE ide;
		private readonly IProductVersionGetter productVersionGetter;

		public SeatLicenseManager(
			IAvailableFeaturesCache availableFeaturesCache,
			IAccountApiWebServiceClient accountWebServiceCommunicator,
			ISeatStorage seatStorage,
			IConfigurationStorage processStorage,
			IAuthenticationStorage seatIdStorage,
			IHardwareIdGetter hardwareIdGetter,
			ICrossProcessCommunication crossProcessCommunication,
			IJwtSignatureChecker jwtSignatureChecker,
			IAuthenticationInformationProvider authenticationInformationProvider,
			ITimeProvider timeProvider,
			IDE ide,
			IProductVersionGetter productVersionGetter) : base(ide)
		{
			this.availableFeaturesCache = availableFeaturesCache;
			this.accountWebServiceCommunicator = accountWebServiceCommunicator;
			this.seatStorage = seatStorage;
			this.processStorage = processStorage;
			this.seatIdStorage = seatIdStorage;
			this.hardwareIdGetter = hardwareIdGetter;
			this.crossProcessCommunication = crossProcessCommunication;
			this.jwtSignatureChecker = jwtSignatureChecker;
			this.authenticationInformationProvider = authenticationInformationProvider;
			this.timeProvider = timeProvider;
			this.ide = ide;
			this.productVersionGetter = productVersionGetter;
		}

		/// <summary>
		/// Loads the stored <see cref="SeatToken"/> and validates it.
		/// Returns <c>null</c> if no valid token is present.
		/// </summary>
		/// <param name="cancellationToken">Handles aborting the operation.</param>
		protected async Task<SeatToken> GetSeatTokenAsync(CancellationToken cancellationToken)
		{
			// Declared outside the try so the catch blocks can log and release the token that
			// failed validation.
			SeatToken seatToken = null;
			try
			{
				logger.LogDebug("Loading seat token.");
				seatToken = this.seatStorage.LoadSeatToken();
				// A missing current token leads to a migration step: any legacy token is released
				// on the server and deleted, and null is still returned, so the caller reserves a
				// new seat.
				if (seatToken == null)
				{
					logger.LogDebug("Seat token not present, looking for a legacy seat token.");
					seatToken = this.seatStorage.LoadLegacySeatToken();
					if (seatToken != null)
					{
						logger.LogDebug("Legacy seat token found, releasing it.");
						try
						{
							// SendAnalyticsAsync swallows InvalidTokenException but rethrows other
							// failures, so the legacy token is deleted only when the release
							// completed or the server rejected the token.
							await this.SendAnalyticsAsync(seatToken, new AnalyticsData(false), cancellationToken);
							this.seatStorage.DeleteLegacySeatToken();
						}
						catch (Exception ex)
						{
							logger.LogInformation("Releasing the legacy seat token failed.", ex, null);
						}
					}

					// Clears edition markers so nothing from a previous session suggests a licence
					// is active.
					this.LogSentryTags();
					return null;
				}

				logger.LogDebug("Validating seat token {SeatToken}.", seatToken.ToLogString());
				await this.ValidateTokenAsync(seatToken, cancellationToken).ConfigureAwait(false);
				return await Task.FromResult(seatToken).ConfigureAwait(false);
			}
			catch (InvalidTokenException ex)
			{
				logger.LogWarning("Seat token {SeatToken} is invalid: {Message}", seatToken.ToLogString(), ex.Message);
				// Only expiry or not-yet-valid failures are released on the server; wrong user,
				// wrong hardware or missing authentication use DisposeToken and are only cleared
				// locally below.
				if (ex.RecoveryType == InvalidTokenRecoveryType.ReleaseToken)
				{
					try
					{
						await this.SendAnalyticsAsync(seatToken, new AnalyticsData(false), cancellationToken).ConfigureAwait(false);
					}
					catch (Exception releaseEx)
					{
						logger.LogError("Releasing invalid seat token {SeatToken} failed.", releaseEx, seatToken.ToLogString());
					}
				}
			}
			catch (AppVersionMismatchException ex)
			{
				logger.LogError(ex.Message);
				// A version mismatch propagates to the caller and skips the clearing below, so the
				// stored token is kept.
				throw;
			}
			catch (Exception ex)
			{
				logger.LogDebug("Loading seat token failed: {Message}", ex.Message);
			}

			// Reached after any InvalidTokenException or other failure: the stored token is
			// cleared so the next call reserves afresh.
			this.seatStorage.SaveSeatToken(null);
			logger.LogError("No valid seat token available.");
			return null;
		}

		/// <summary>
		/// Validates the seat token and stores it.
		/// </summary>
		/// <param name="seatToken">Token used when communicating with the account service.</param>
		/// <param name="cancellationToken">Handles aborting the operation.</param>
		protected async Task ReleaseTokenAsync(SeatToken seatToken, CancellationToken cancellationToken)
		{
			// Validation runs first, so a token that fails is never stored and the exception
			// reaches the caller.
			await this.ValidateTokenAsync(seatToken, cancellationToken).ConfigureAwait(false);
			logger.LogDebug("Storing seat token {SeatToken}.", seatToken.ToLogString());
			this.seatStorage.SaveSeatToken(seatToken);
		}

		/// <summary>
		/// Checks the signature, user, hardware, validity and product version of the seat token.
		/// </summary>
		/// <param name="seatToken">The seat token to validate.</param>
		/// <param name="cancellationToken">Handles aborting the operation.</param>
		/// <exception cref="InvalidTokenException">If the token is not valid.</exception>
		/// <exception cref="AppVersionMismatchException">If the token doesn't allow the current product version.</exception>
		protected async Task ValidateTokenAsync(SeatToken seatToken, CancellationToken cancellationToken)
		{
			// Signature first, so the claims read below come from a token that passed the
			// signature checker.
			this.jwtSignatureChecker.CheckSignature(seatToken);

			AuthenticatedUserInformation authInfo = this.authenticationInformationProvider.Value;
			if (authInfo == null)
			{
				logger.LogDebug("Authentication info not present.");
				throw new InvalidTokenException("Authentication not info present.", InvalidTokenRecoveryType.DisposeToken, seatToken);
			}

			// A token issued to a different signed-in user or machine is not released on the
			// server; it only gets DisposeToken recovery.
			if (seatToken.Email != authInfo.Email)
			{
				logger.LogDebug("Seat token user {TokenUser} of {SeatToken} differs from the signed in user {User}.", seatToken.Email, seatToken.ToLogString(), authInfo.Email);
				throw new InvalidTokenException("Seat token belongs to another user.", InvalidTokenRecoveryType.DisposeToken, seatToken);
			}

			string hardwareId = await this.hardwareIdGetter.GetHardwareIdAsync().ConfigureAwait(false);
			if (seatToken.HardwareId != hardwareId)
			{
				logger.LogDebug("Seat token hardware {TokenHardwareId} of {SeatToken} differs from this computer {HardwareId}.", seatToken.HardwareId, seatToken.ToLogString(), hardwareId);
				throw new InvalidTokenException("Seat token belongs to another computer.", InvalidTokenRecoveryType.DisposeToken, seatToken);
			}

			DateTime now = this.timeProvider.UtcNow;
			// Example: ValidTo 10:00 UTC; at 10:04 the token passes, at 10:06 it is expired.
			if (now > seatToken.ValidTo + OneTryTimeSpan)
			{
				logger.LogDebug("Seat token {SeatToken} expired. Now {Now}, valid to {ValidTo}.", seatToken.ToLogString(), now, seatToken.ValidTo);
				throw new InvalidTokenException(Resources.SeatTokenExpired, InvalidTokenRecoveryType.ReleaseToken, seatToken);
			}

			// Example: ValidFrom 10:00 UTC; at 09:56 the token passes, at 09:54 it is not yet
			// valid.
			if (seatToken.ValidFrom - AbortTimeSpan > now)
			{
				logger.LogDebug("Seat token {SeatToken} is not valid yet. Now {Now}, valid from {ValidFrom}.", seatToken.ToLogString(), now, seatToken.ValidFrom);
				throw new InvalidTokenException(Resources.SeatTokenNotYetValid, InvalidTokenRecoveryType.ReleaseToken, seatToken);
			}

			// The product's major version, as a feature id, must be among the token's enabled
			// features.
			FeatureId productVersion = this.productVersionGetter.GetProductMajorVersion().ToFeatureId();
			if (!seatToken.EnabledFeatures.Contains(productVersion))
			{
				logger.LogDebug("Seat token doesn't allow product version {ProductVersion}.", productVersion);
				// Thrown as AppVersionMismatchException rather than InvalidTokenException, so
				// GetSeatTokenAsync rethrows it instead of clearing the token.
				AppVersionMismatchException ex = new AppVersionMismatchException(Resources.AppVersionMismatch.Replace("{version}", productVersion.ToString()));
				List<SupportCenterTag> tags = GetDefaultSupportCenterTags();
				tags.Add(TagIDEALicensingSysError);
				tags.Add(TagIASLicensingWSTokenIssue);
				ex.AddTags(tags);
				throw ex;
			}
		}

		/// <summary>
		/// Exchanges seat token for a seat reservation.
		/// </summary>
		/// <param name="features">Fatures we are reserving</param>
		/// <param name="cancellationToken">Handles aborting the operation.</param>
		/// <param name="embeddedOperationMode">Parameter identify call is from embedded application</param>
		protected async Task<ISeatReservation> ReserveSeatAsync2(FeatureId[] features, CancellationToken cancellationToken, EmbeddedOperationMode embeddedOperationMode)
		{
			// GetSeatTokenAsync returns null for both a missing and an invalid token; both lead to
			// a new reservation.
			SeatToken seatToken = await this.GetSeatTokenAsync(cancellationToken).ConfigureAwait(false);
			if (seatToken != null)
			{
				logger.LogDebug("Using stored seat token with features {Features}.", seatToken.EnabledFeatures);
				// A stored token is not re-checked against the current configuration, only against
				// the requested features.
				this.EnsureFeaturesAuthorized(FeatureIdExtensions.ToFeatures(seatToken.EnabledFeatures), features);
				logger.LogDebug("Stored seat token accepted.");
			}
			else
			{
				logger.LogDebug("Reserving a new seat.");
				string hardwareId = await this.hardwareIdGetter.GetHardwareIdAsync().ConfigureAwait(false);
				List<IFeature> availableFeatures = await this.availableFeaturesCache.GetAvailableFeaturesAsync(hardwareId, cancellationToken).ConfigureAwait(false);
				logger.LogDebug("Available features ({Count}): {Features}", availableFeatures.Count, availableFeatures.Select(x => x.Id.ToString()).ToList());

				IConfigurationOptionsV2 options = this.processStorage.GetConfiguration();
				FeatureId productVersion = this.productVersionGetter.GetProductMajorVersion().ToFeatureId();
				// Product and edition features are kept when the configuration enables them,
				// region limits always, and version features only when they equal this product's
				// major version. Any other type throws NotSupportedException and aborts the whole
				// reservation.
				List<IFeature> matchingFeatures = availableFeatures.Where(x =>
				{
					switch (x.Type)
					{
						case FeatureType.LicenseProduct:
						case FeatureType.LicenseEdition:
							return options.IsFeatureEnabled(x.Id);
						case FeatureType.RegionLimitation:
							return true;
						case FeatureType.ProductVersion:
							return x.Id == productVersion;
						default:
							throw new NotSupportedException(string.Format("Unsupported feature type {0}.", x.Type));
					}
				}).ToList();
				logger.LogDebug("Matching features ({Count}): {Features}", matchingFeatures.Count, string.Join(",", matchingFeatures.Select(x => x.Id.ToString())));

				// With no feature of type zero or LicenseEdition left after filtering, the user
				// sees a configuration error instead of a seat request being sent.
				if (matchingFeatures.Where(x => x.Type == 0 || x.Type == FeatureType.LicenseEdition).Count() == 0)
				{
					WrongConfigurationException ex = new WrongConfigurationException(Resources.NoLicenseEditionAvailable);
					List<SupportCenterTag> tags = GetDefaultSupportCenterTags();
					tags.Add(TagIDEALicensingSysError);
					ex.AddTags(tags);
					ex.ShowToUser = true;
					throw ex;
				}

				this.EnsureFeaturesAuthorized(matchingFeatures, features);
				logger.LogDebug("Requesting a seat from the account service.");

				ProductMajorVersion majorVersion = this.productVersionGetter.GetProductMajorVersion();
				hardwareId = await this.hardwareIdGetter.GetHardwareIdAsync().ConfigureAwait(false);
				// KeepSeatReserved from the configuration is sent with the request as analytics
				// data.
				seatToken = await this.accountWebServiceCommunicator.AcquireSeatTokenAsync(matchingFeatures, majorVersion, hardwareId, new AnalyticsData(options.KeepSeatReserved), cancellationToken).ConfigureAwait(false);
				// Despite its name, this validates the new token and stores it; a token that fails
				// validation is not kept and the error propagates.
				await this.ReleaseTokenAsync(seatToken, cancellationToken).ConfigureAwait(false);
			}

			// The reservation holds this manager, so it can later call back for status updates and
			// release.
			ISeatReservation reservation = new SeatReservation(new SeatStatus(seatToken), this, embeddedOperationMode);
			this.LogLicenseEdition(seatToken);

			AuthenticatedUserStatus userStatus = this.seatIdStorage.GetAuthenticatedUserStatus();
			// ValidateToken receives the raw access token and licence token only when both the
			// status and its access token exist; otherwise both arguments are null.
			if (userStatus != null && userStatus.AccessToken != null)
			{
				this.ValidateToken(userStatus.AccessToken.RawToken, userStatus.LicenseToken);
			}
			else
			{
				this.ValidateToken(null, null);
			}

			return reservation;
		}

		/// <summary>
		/// Releases a seat (makes it available for other users) and resets the session.
		/// </summary>
		/// <param name="seatToken">Token used when communicating with the account service.</param>
		/// <param name="analyticsData">The analytics data to send.</param>
		/// <param name="cancellationToken">Handles aborting the operation.</param>
		protected async Task SendAnalyticsAsync(SeatToken seatToken, AnalyticsData analyticsData, CancellationToken cancellationToken)
		{
			// A null token makes release a no-op: nothing is reset and no sign-out is announced.
			if (seatToken == null)
			{
				logger.LogDebug("Ignored release because the seat token is not present.");
				return;
			}

			try
			{
				logger.LogDebug("Releasing seat {SeatId}.", seatToken.SeatId);
				await this.accountWebServiceCommunicator.SendAnalyticsDataAsync(seatToken, analyticsData, cancellationToken).ConfigureAwait(false);
				logger.LogDebug("Seat token {SeatToken} released.", seatToken.ToLogString());
			}
			catch (InvalidTokenException ex)
			{
				// An invalid token is treated as released: the exception is swallowed and the
				// session is still reset below.
				logger.LogWarning("Releasing seat token {SeatToken} failed because the token is invalid: {Message}", seatToken.ToLogString(), ex.Message);
			}
			catch (Exception ex)
			{
				logger.LogWarning("Releasing seat token {SeatToken} failed: {Message}", seatToken.ToLogString(), ex.Message);
				// Any other failure propagates and skips the reset, so the stored token survives
				// for a later retry.
				throw;
			}

			// Runs only after the service call succeeded or rejected the token; other processes
			// are then told the user is signed out.
			this.ResetSession();
			this.crossProcessCommunication.NotifySignedOut();
		}

		/// <summary>
		/// Removes the stored seat token and the license edition tags.
		/// </summary>
		public void ResetSession()
		{
			// Saving null is how stored seat tokens are removed.
			this.seatStorage.SaveSeatToken(null);
			this.LogSentryTags();
		}

		/// <summary>
		/// Releases the seat when no other processes of the application need it.
		/// </summary>
		/// <param name="licenseManagerStatus">The status of seat.</param>
		/// <param name="synchronously">Whether the call is synchronously</param>
		/// <param name="embeddedOperationMode">The embedded operation mode.</param>
		public async Task UpdateSeatStatusAsync(ISeatStatus licenseManagerStatus, bool synchronously, EmbeddedOperationMode embeddedOperationMode)
		{
			logger.LogDebug("Updating seat status.");
			IConfigurationOptionsV2 options = this.processStorage.GetConfiguration();

			// The second argument is true only in StandaloneMode. Handled is reset first, so each
			// run decides anew.
			await this.crossProcessCommunication.ExecuteOnAllProcessesAsync(async data =>
			{
				data.Handled = false;
				(IList<string> runningProcesses, int otherProcessesCount) = data.GetRunningProcesses();
				int runningCount = runningProcesses.Count();
				// Running applications block release. A synchronous call reports them in an
				// exception; an asynchronous call returns quietly.
				if (runningCount != 0)
				{
					logger.LogDebug("Seat not released, {OtherProcesses} other processes and {RunningProcesses} running applications.", otherProcessesCount, runningCount);
					if (synchronously)
					{
						SignOutFailedBecauseOfRunningProcessesException ex = new SignOutFailedBecauseOfRunningProcessesException(runningProcesses);
						List<SupportCenterTag> tags = GetDefaultSupportCenterTags();
						tags.Add(TagIDEALicensingSysError);
						ex.AddTags(tags);
						throw ex;
					}

					return;
				}

				bool signOut = false;
				// Decision table: a synchronous call always signs out. An asynchronous call signs
				// out only when no other process is running and the configuration does not keep
				// the seat reserved.
				if (otherProcessesCount == 0)
				{
					logger.LogDebug("No other processes are running.");
					if (synchronously)
					{
						signOut = true;
					}
					else if (options.KeepSeatReserved)
					{
						logger.LogDebug("Seat is kept reserved by the configuration.");
					}
					else
					{
						logger.LogDebug("Seat will be released.");
						signOut = true;
					}
				}
				else
				{
					logger.LogDebug("{OtherProcesses} other processes are running.", otherProcessesCount);
					if (synchronously)
					{
						signOut = true;
					}
				}

				if (signOut)
				{
					// The cancellation token is not passed through here, so a sign-out that has
					// started cannot be cancelled.
					await this.VerifySignOutAsync(CancellationToken.None, embeddedOperationMode).ConfigureAwait(false);
				}
			}, embeddedOperationMode == EmbeddedOperationMode.StandaloneMode).ConfigureAwait(false);
		}

		/// <summary>
		/// Releases the current user's seat asynchronously.
		/// </summary>
		/// <param name="cancellationToken">Handles aborting the operation.</param>
		/// <param name="embeddedOperationMode">Parameter identify call is from embedded application</param>
		protected async Task VerifySignOutAsync(CancellationToken cancellationToken, EmbeddedOperationMode embeddedOperationMode)
		{
			// Load and release run as one synchronized block, so the token is read and released
			// without interleaving with other processes; the flag is true only in StandaloneMode.
			await this.crossProcessCommunication.ExecuteSynchronizedAsync(async () =>
			{
				SeatToken seatToken = await this.GetSeatTokenAsync(cancellationToken).ConfigureAwait(false);
				await this.SendAnalyticsAsync(seatToken, new AnalyticsData(false), cancellationToken).ConfigureAwait(false);
			}, embeddedOperationMode == EmbeddedOperationMode.StandaloneMode).ConfigureAwait(false);
		}

		/// <summary>
		/// Checks that at least one of the reserved features was requested.
		/// </summary>
		/// <param name="reservedFeatures">The reserved features</param>
		/// <param name="features">The requested features</param>
		/// <exception cref="ApplicationNotAuthorizedException">If no reserved feature was requested.</exception>
		protected void EnsureFeaturesAuthorized(List<IFeature> reservedFeatures, FeatureId[] features)
		{
			// Any stops at the first reserved feature that was requested, so at most one match is
			// logged. Example: reserved [A, B, C] with requested [B, C] logs B and passes. An
			// empty reserved list always throws.
			if (!reservedFeatures.Where(x =>
			{
				bool requested = features.Contains(x.Id);
				if (requested)
				{
					logger.LogDebug("Requested feature {FeatureId} is reserved.", x.Id);
				}

				return requested;
			}).Any())
			{
				logger.LogDebug("No reserved features match requested features.  Requested {Requested}. Reserved {Reserved}", features, reservedFeatures.Select(x => x.Id).ToList());
				ApplicationNotAuthorizedException ex = new ApplicationNotAuthorizedException(Resources.ApplicationNotAuthorized);
				List<SupportCenterTag> tags = GetDefaultSupportCenterTags();
				tags.Add(TagIDEALicensingSysError);
				tags.Add(TagIDEALicensingUserWarning);
				ex.AddTags(tags);
				throw ex;
			}
		}

		/// <summary>
		/// Marks each licence flag of every enabled feature in the IDE feature table at key 1000
		/// plus the flag (flag 5 gives key 1005). It also picks the edition tag: Paid by default,
		/// otherwise whichever of Basic, Trial or Edu comes last in the token's feature order.
		/// </summary>
		protected void LogLicenseEdition(SeatToken seatToken)
		{
			bool skipSentry = false;
			string idea_ed = PrideZa.Diagnostics.Constants.IdeaLicenseEditionTypePaid;
			foreach (FeatureId reservedFeature in seatToken.EnabledFeatures)
			{
				// A failing flag lookup is logged per feature and does not stop the edition switch
				// below or the remaining features.
				try{
					foreach (int flag in reservedFeature.GetLicenseFlags())
					{
						ide.Features[ResolveCode(() => 1000) + flag] = 1u;
					}
				}
				catch(Exception ex){
					logger.LogWarning("TrackUsedEditions for {reservedFeature} failed with exception {ExceptionMessage}.", ex, reservedFeature);
				}
				switch (reservedFeature)
				{
					case FeatureId.Basic:
						idea_ed = PrideZa.Diagnostics.Constants.IdeaLicenseEditionTypeBasic;
						break;
					case FeatureId.Trial:
						ide.Features[ResolveCode(() => 874)] = true;
						idea_ed = PrideZa.Diagnostics.Constants.IdeaLicenseEditionTypeTrial;
						// A trial among the features makes the final entry below 2 instead of 1.
						skipSentry = true;
						break;
					case FeatureId.Edu:
						ide.Features[ResolveCode(() => 875)] = true;
						idea_ed = PrideZa.Diagnostics.Constants.IdeaLicenseEditionTypeEducation;
						break;
				}
			}

			ide.Features[ResolveCode(() => 860)] = skipSentry ? 2 : 1;

			// The edition tag is set on the whole process, so every component reading this
			// environment variable sees it.
			Environment.SetEnvironmentVariable(PrideZa.Diagnostics.Constants.IdeaLicenseEditionSentryTagName, idea_ed);
		}

		/// <summary>
		/// Removes the feature table entries keyed 1001 through 1060 inclusive and clears the
		/// edition environment variable; ResetSession and GetSeatTokenAsync call it.
		/// </summary>
		protected void LogSentryTags()
		{
			for (int i = ResolveCode(() => 1001); i <= ResolveCode(() => 1060); i++)
			{
				ide.Features.Remove(i);
			}
			Environment.SetEnvironmentVariable(PrideZa.Diagnostics.Constants.IdeaLicenseEditionSentryTagName, null);
		}

		/// <summary>
		/// Invokes the delegate and returns its value unchanged, so ResolveCode(() =&gt; 860) is
		/// simply 860.
		/// </summary>
		protected static int ResolveCode(Func<int> constant)
		{
			return constant();
		}
	}
}
