/*
 * Keeps a seat license alive by running a periodic job every 30 minutes that refreshes the stored
 * seat token through the account web service client. The job runs inside a cross-process app
 * group. It does work only when a seat token exists and the current process is the primary one,
 * and it refreshes under a cross-process lock. An invalid-token failure resets the session and
 * reserves a fresh seat in standalone mode for the same features. A seat-not-available failure
 * resets the session and rethrows. Disposal stops the periodic job.
 */
using PrideZa.License.Exceptions;
using PrideZa.License.Tools;
using PrideZa.Diagnostics;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.Common;

namespace Licensing
{
    /// <summary>
    /// Represents the class for handling seat reservations.
    /// </summary>
    internal class SeatLicenseSession : SeatLicenseManager, IDisposable
    {
        // logger
        private static readonly IIdeaLogger logger = IdeaLogs.GetLogger("Licensing.SeatLicenseSession", LoggerCreationOptions.CreateWithLogsAccessor);

        /// <summary>
        /// Indicates whether the seat reservation handler has been disposed.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Represents an instance of the IAccountApiWebServiceClient interface.
        /// </summary>
        private readonly IAccountApiWebServiceClient _accountApiWebServiceClient;

        /// <summary>
        /// Represents the interface for cross-process communication.
        /// </summary>
        private readonly ICrossProcessCommunication _crossProcessCommunication;

        /// <summary>
        /// Represents the periodic task for reserving a seat.
        /// </summary>
        private PeriodicTask seatReservation;

        /// <summary>
        /// The interval time for reserving a seat.
        /// </summary>
        private readonly TimeSpan seatReservationInterval = TimeSpan.FromMinutes(30);

        /// <summary>
        /// Represents a SeatLicenseSession object.
        /// </summary>
        public SeatLicenseSession(
            IAvailableFeaturesCache availableFeaturesCache,
            IAccountApiWebServiceClient accountApiWebServiceClient,
            ISeatStorage seatStorage,
            IConfigurationStorage configuration,
            IAuthenticationStorage authenticationStorage,
            IHardwareIdGetter hardwareIdGetter,
            ICrossProcessCommunication crossProcessCommunication,
            IJwtSignatureChecker jwtSignatureChecker,
            IAuthenticationInformationProvider authenticationInformationProvider,
            ITimeProvider timeProvider,
            IDE ide, IProductVersionGetter productVersionGetter)
            : base(availableFeaturesCache, accountApiWebServiceClient, seatStorage, configuration, authenticationStorage, hardwareIdGetter, crossProcessCommunication, jwtSignatureChecker, authenticationInformationProvider, timeProvider, ide, productVersionGetter)
        {
            logger.Debug("SeatLicenseSession()");
            this._accountApiWebServiceClient = accountApiWebServiceClient;
            this._crossProcessCommunication = crossProcessCommunication;

            // The periodic task gets StartListeningAsync as its callback with the 30-minute
            // interval, and it is the only object ReleaseResources disposes.
            this.seatReservation = new PeriodicTask(this.seatReservationInterval, true, "SeatReservationHandler - seatReservation", StartListeningAsync);
        }

        /// <summary>
        /// Performs the seat reservation operation.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token used to cancel the operation.</param>
        protected async Task StartListeningAsync(CancellationToken cancellationToken)
        {
            await _crossProcessCommunication.DoInAppGroup(async (crossProcessCommunicationData) =>
            {
                // A null token means no seat is held, so this run ends without contacting the web
                // service.
                var seatToken = await GetSeatTokenAsync(cancellationToken).ConfigureAwait(false);
                if (seatToken == null)
                {
                    logger.Trace("GetSeatTokenAsync(cancellationToken) - no seat token");
                    return;
                }

                // Only the primary process of the app group refreshes, so secondary processes
                // sharing the group return here without refreshing.
                if (!crossProcessCommunicationData.IsPrimaryProcess)
                {
                    logger.Trace("crossProcessCommunicationData.IsPrimaryProcess - false");
                    return;
                }

                await _crossProcessCommunication.DoInLock(async () =>
                {
                    logger.Trace("ReserveSeatAsync()");
                    try
                    {
                        // The refreshed token replaces the local variable only on success. If the
                        // call throws, seatToken still holds the token read above, which the catch
                        // block uses for logging and for the feature list.
                        seatToken = await _accountApiWebServiceClient.RefreshSeatToken(seatToken, false, cancellationToken).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("Error while reserving seat {SeatToken}", ex, seatToken.Token);
                        // rethrow starts true, so every exception except an invalid token that is
                        // successfully recovered propagates out of the lock callback.
                        bool rethrow = true;
                        if (ex is InvalidTokenException)  // invalid token can enforce new login
                        {
                            var wrongToken = ex as InvalidTokenException;
                            logger.Warning("Invalid token {SeatToken}, InvalidTokenException {ErrorCode}", seatToken.Token, wrongToken.ErrorCode);
                            try
                            {
                                logger.Trace("ResetSession()");
                                // The session is reset before the new reservation, and the
                                // replacement seat requests the same features the rejected token
                                // carried.
                                ResetSession();
                                logger.Trace("ResetSession() - done");
                                await ReserveSeatAsync2(seatToken.Features.ToArray(), cancellationToken, EmbeddedOperationMode.StandaloneMode).ConfigureAwait(false);
                                rethrow = false;
                            }
                            catch (Exception e)
                            {
                                // If recovery fails, the session is reset again and rethrow stays
                                // true, so the original refresh exception, not this one, is
                                // rethrown.
                                logger.Error("Error in SeatReservationHandler.SeatReserve", e);
                                logger.Error("Seat reservation after InvalidTokenException {ErrorCode} failed", wrongToken.ErrorCode);
                                ResetSession();
                            }
                        }
                        else if (ex is SeatNotAvailableException)
                        {
                            logger.Warning("Seat not available {SeatToken}", seatToken.Token);
                            logger.Trace("ResetSession()");
                            // A seat-not-available error also clears the session but leaves
                            // rethrow true, so the exception still propagates.
                            ResetSession();
                        }

                        if (rethrow)
                        {
                            // A bare throw rethrows the original refresh exception with its stack
                            // trace intact.
                            throw;
                        }
                    }

                    // This is reached after a successful refresh or a recovered invalid token. In
                    // the recovered case the token passed is the one read before the refresh,
                    // because the assignment never completed.
                    await ReleaseTokenAsync(seatToken, cancellationToken).ConfigureAwait(false);
                    logger.Trace("ReleaseTokenAsync(seatToken, cancellationToken) - done");
                }, true).ConfigureAwait(false);
            }, true).ConfigureAwait(false);
        }

        /// <summary>
        /// Disposes the SeatLicenseSession and releases all resources used by it.
        /// </summary>
        /// <param name="disposing">A boolean value indicating whether the method is called from the Dispose method or from the finalizer.</param>
        protected virtual void ReleaseResources(bool disposing)
        {
            // The disposed flag makes repeated calls no-ops after the first.
            if (!this.disposed)
            {
                // The periodic task is disposed only when disposing is true. With false, only the
                // flag is set.
                if (disposing)
                {
                    if (seatReservation != null) 
                    { 
                        seatReservation.Dispose();
                        // Nulling the field drops the reference to the disposed task.
                        seatReservation = null;
                    }
                }
                this.disposed = true;
            }
        }

        /// <summary>
        /// Releases all resources used by the SeatLicenseSession.
        /// </summary>
        public void Dispose()
        {
            // Passing true selects the branch that disposes the periodic task.
            ReleaseResources(true);
            // Finalization is suppressed because cleanup has already run.
            GC.SuppressFinalize(this);
        }
    }
}
