/*
 * Keeps the stored seat token alive by refreshing it with the account web service every 30
 * minutes, through a PeriodicTask built in the constructor and disposed in Dispose. Each run
 * enters cross-process communication and loads and validates the stored token. Only the master
 * process then refreshes it, while holding the seat mutex. An invalid-token error deletes the
 * token, clears license modules and tries to reserve a new seat with the same features; the error
 * is swallowed only if that works. A seat-not-available error clears the token and propagates.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Tools;
using PrideZa.Common;
using PrideZa.License.Exceptions;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// Seat renewal service.
	/// </summary>
	internal class SeatRenewer : SeatTokenHandlerBase, IDisposable
	{
		#region Fields

		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.seat.tokenrenewer", LoggerCreationOptions.WithPerformanceLogging);

		private readonly IAccountApiWebServiceClient accountApiWebServiceClient;

		private readonly ICrossProcessCommunication crossProcessCommunication;

		/// <summary>
		/// Interval handed to PeriodicTask; changing it changes how often
		/// SeatReservationRenewAction runs.
		/// </summary>
		private readonly TimeSpan renewPeriod = TimeSpan.FromMinutes(30);

		/// <summary>
		/// Set once Dispose(bool) has run, so a second call does nothing.
		/// </summary>
		private bool disposedValue;

		private PeriodicTask periodicTask;
		#endregion

		#region Constructror

		/// <inheritdoc/>
		public SeatRenewer(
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
			ideaLogger.LogTrace("Constructing...");

			this.accountApiWebServiceClient = accountApiWebServiceClient;
			this.crossProcessCommunication = crossProcessCommunication;

			// This instance owns the renewal schedule. SeatReservationRenewAction is its callback,
			// and the CancellationToken it receives goes to the load, refresh, reserve and save
			// calls.
			this.periodicTask = new PeriodicTask(
				this.renewPeriod,
				true,
				periodicTaskName: "SeatReservationRenew",
				this.SeatReservationRenewAction);
		}
		#endregion

		#region Methods

		/// <summary>
		/// Performs renew of the current seat in the storage.
		/// </summary>
		/// <param name="cancellationToken">Cancellation token.</param>
		protected async Task SeatReservationRenewAction(CancellationToken cancellationToken)
		{
			await this.crossProcessCommunication.CommunicateAsync(async communicationData =>
			{
				var seatToken = await this.LoadAndValidateStoredSeatTokenInternalAsync(cancellationToken).ConfigureAwait(false);

				if (seatToken != null)
				{
					if (communicationData.ThisProcessIsMaster)
					{
						// The refresh and save run under the same seat mutex that
						// SeatReservationService and SeatStatusProvider take, so they do not
						// interleave with reservations or status reads of the stored token.
						await crossProcessCommunication.WithSeatMutexAsync(async () =>
						{
							ideaLogger.LogDebug("Refreshing seat...");

							try
							{
								seatToken = await this.accountApiWebServiceClient.RefreshSeatAsync(
									seatToken,
									new AnalyticsData(),
									cancellationToken).ConfigureAwait(false);
							}
							catch (Exception ex)
							{
								// Unwraps aggregated exceptions so the type checks below see the
								// underlying InvalidTokenException or SeatNotAvailableException.
								var exToHandle = ex.GetNonAggregatedException();

								ideaLogger.LogTrace(
									"Seat token '{SeatToken}' refresh failed",
									exToHandle,
									seatToken.AnonymizedValue);

								// Only a successful recovery from an invalid token clears this;
								// every other path ends by rethrowing.
								var rethrow = true;
								if (exToHandle is InvalidTokenException)
								{
									var invalidTokenEx = exToHandle as InvalidTokenException;
									ideaLogger.LogInformation(
										"Seat token '{SeatToken}' refresh failed due to invalid token error '{ExceptionMessage}'.",
										seatToken.AnonymizedValue,
										invalidTokenEx.Message);
									try
									{
										ideaLogger.LogDebug("Clearing invalid token from the storage.");

										// The rejected token is removed first; its
										// ReservedFeatures are still read from the in-memory
										// seatToken for the reservation below.
										this.DeleteSeatTokenAndClearLicenseModules();

										ideaLogger.LogDebug("Reserving seat to recover from the invalid token.");
										// The internal reservation is called directly because the
										// seat mutex is already held; the public ReserveSeatAsync
										// would wrap it in CommunicateAsync and WithSeatMutexAsync
										// again.
										await this.ReserveSeatInternalAsync(
												seatToken.ReservedFeatures.ToArray(),
												cancellationToken, EmbeddedOperationMode.StandaloneMode)
											.ConfigureAwait(false);

										rethrow = false;
									}

									// Swallow exception if could not refresh and reserve new seat.
									// Fallback to previous behavior.
									catch (Exception reserveEx)
									{
										// If recovery fails, the token is cleared again and
										// rethrow stays true, so the caller sees the original
										// refresh exception rather than reserveEx.
										ideaLogger.LogInformation(
											"An attempt to reserve seat to fix invalid token during refresh failed",
											reserveEx);

										ideaLogger.LogDebug(
											"Recovery from the invalid token failed, clearing token and re-throwing exception '{ExceptionMessage}'.",
											invalidTokenEx.Message);

										this.DeleteSeatTokenAndClearLicenseModules();
									}
								}
								else if (exToHandle is SeatNotAvailableException)
								{
									// The seat is cleared from storage, but rethrow stays true so
									// the failure still propagates.
									ideaLogger.LogInformation(
										"Seat token '{SeatToken}' refresh failed because the seat is no longer available.",
										seatToken.AnonymizedValue);

									ideaLogger.LogDebug("Clearing current seat token from the storage.");

									this.DeleteSeatTokenAndClearLicenseModules();
								}

								if (rethrow)
								{
									// A bare throw rethrows the caught exception itself, aggregate
									// wrapper included; exception types not handled above reach
									// here without touching storage.
									throw;
								}
							}

							// Reached after a successful refresh or a recovered invalid token.
							await this.CheckAndSaveSeatTokenObtainedFromCloud(seatToken, cancellationToken).ConfigureAwait(false);

							ideaLogger.LogDebug("Seat successfully renewed.");
						}, true).ConfigureAwait(false);
					}
					else
					{
						ideaLogger.LogDebug("Refreshing of the seat skipped, this process is not the master process.");
					}
				}
				else
				{
					ideaLogger.LogDebug("Seat is not valid.");
				}
			}).ConfigureAwait(false);
		}

		/// <inheritdoc/>
		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposedValue)
			{
				if (disposing)
				{
					if (this.periodicTask != null)
					{
						this.periodicTask.Dispose();
						this.periodicTask = null;
					}
				}

				this.disposedValue = true;
			}
		}

		/// <inheritdoc/>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
