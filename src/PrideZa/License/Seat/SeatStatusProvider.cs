/*
 * Reports and enforces the local seat state. GetSeatStatusAsync holds the seat mutex while it
 * loads and validates the stored token, pushes the token's features into the license modules and
 * wraps it in a SeatStatus. It returns null when no valid token exists. EnsureSeatReservedAsync
 * does the same load under the mutex but throws ApplicationNotAuthorizedException when there is no
 * valid token. When features are given, it checks them against the reserved ones. Unlike
 * reservation and renewal, neither method enters CommunicateAsync.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Tools;
using PrideZa.Translation;
using PrideZa.SupportCenterConnector;
using PrideZa.Common;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// The seat registration service.
	/// </summary>
	internal class SeatStatusProvider : SeatTokenHandlerBase, ISeatStatusProvider
	{
		#region Fields

		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.seat.statusprovider", LoggerCreationOptions.WithPerformanceLogging);

		/// <summary>
		/// Cross process communication service.
		/// </summary>
		private readonly ICrossProcessCommunication crossProcessCommunication;

		private readonly IAccountApiWebServiceClient accountApiWebServiceClient;

		private readonly IAuthenticationInformationProvider authenticationInformationProvider;
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		public SeatStatusProvider(
			IAvailableFeaturesCache availableFeaturesCache,
			IAccountApiWebServiceClient accountApiWebServiceClient,
			ISeatStorage seatStorage,
			IConfigurationStorage configurationStorage,
			IAuthenticationStorage authenticationStorage,
			IHardwareIdGetter hardwareIdGetter,
			ICrossProcessCommunication crossProcessCommunication,
			IJwtSignatureChecker seatTokenSignatureChecker,
			IAuthenticationInformationProvider authenticationInformationProvider,
			ITimeProvider timeProvider,
			IDE de,
			IProductVersionGetter productVersionGetter) :
			base(
				availableFeaturesCache,
				accountApiWebServiceClient,
				seatStorage,
				configurationStorage,
				authenticationStorage,
				hardwareIdGetter,
				crossProcessCommunication,
				seatTokenSignatureChecker,
				authenticationInformationProvider,
				timeProvider,
				de,
				productVersionGetter)
		{
			this.crossProcessCommunication = crossProcessCommunication;
			this.accountApiWebServiceClient = accountApiWebServiceClient;
			this.authenticationInformationProvider = authenticationInformationProvider;
		}

		/// <summary>
		/// Get the current status of the seat usage.
		/// </summary>
		/// <param name="signInMode">Embedded operation mode.</param>
		/// <returns>Reservation status.</returns>
		public async Task<ISeatStatus> GetSeatStatusAsync(EmbeddedOperationMode signInMode,
			CancellationToken cancellationToken)
		{
			ideaLogger.LogDebug("Getting the seat status...");

			// Passed as the mutex flag, true only for StandaloneMode, matching
			// SeatReservationService.
			var isStandalone = signInMode == EmbeddedOperationMode.StandaloneMode;
			// Stays null when the stored token is missing or fails validation; that null becomes
			// the method's result.
			SeatStatus seatStatus = null;

			await this.crossProcessCommunication.WithSeatMutexAsync(async () =>
			{
				var seatToken = await this.LoadAndValidateStoredSeatTokenInternalAsync(cancellationToken).ConfigureAwait(false);

				if (seatToken != null)
				{
					ideaLogger.LogDebug(
						"Seat reservation is valid with features {Featues}'.",
						seatToken.ReservedFeatures);

					// Need to get latest data before checking features, seat reservation async
					this.SetLicenseModules(seatToken);

					// Built from the same validated token just applied to the license modules.
					seatStatus = new SeatStatus(seatToken);
				}
			}, isStandalone).ConfigureAwait(false);

			// Logging happens after the mutex is released and reads only the in-memory SeatStatus.
			if (seatStatus != null)
			{
				ideaLogger.LogDebug(
					"Returning current seat status: {SeatStatus}, from = {ValidFrom}, to = {ValidTo}, features = {@Features}",
					"valid",
					seatStatus.ValidFrom,
					seatStatus.ValidTo,
					seatStatus.ReservedFeatures.Select(feature => feature.Id).ToList());
			}
			else
			{
				ideaLogger.LogDebug(
					"Returning current seat status: {SeatStatus}.",
					"invalid");
			}

			return seatStatus;
		}

		public async Task EnsureSeatReservedAsync(FeatureId[] checkedFeatures, CancellationToken cancellationToken)
		{
			ideaLogger.LogDebug("Ensuring the seat reserved status...");

			// Called without the flag that GetSeatStatusAsync passes, so the single-argument form
			// of WithSeatMutexAsync is used regardless of mode.
			await this.crossProcessCommunication.WithSeatMutexAsync(async () =>
			{
				var seatToken = await this.LoadAndValidateStoredSeatTokenInternalAsync(cancellationToken).ConfigureAwait(false);

				if (seatToken == null)
				{
					// Thrown inside the mutex callback, it propagates out of the awaited call to
					// the caller and carries licensing and token-expired support tags.
					throw new ApplicationNotAuthorizedException(Resources.LicenseErrorSeatIsNotReserved)
					{
						SupportCentrumTags = { SupportCenterTags.Licensing, SupportCenterTags.LicenseTokenExpired }
					};
				}

				ideaLogger.LogDebug(
					"Seat reservation is valid with features {@Features}",
					seatToken.ReservedFeatures);

				// Need to get latest data before checking features, seat reservation async
				this.SetLicenseModules(seatToken);

				// A null feature list skips authorization, so the call then only asserts that a
				// valid seat token exists and updates the license modules.
				if (checkedFeatures != null)
				{
					// Reserved features are converted with ConvertToFeaturesList, as SeatStatus
					// does, before being compared with the requested FeatureIds.
					this.EnsureApplicationIsAuthorized(seatToken.ReservedFeatures.ConvertToFeaturesList(), checkedFeatures);

					ideaLogger.LogDebug("The application is authorized to run with already reserved features.");
				}
			}).ConfigureAwait(false);
		}
	}
}
