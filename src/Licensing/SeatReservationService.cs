/*
 * Reserves and releases license seats by building on an inherited seat license manager, which
 * receives every injected service through the constructor. A reservation runs inside a shared
 * cross-process data action and a nested critical section, then flags the shared data as changed.
 * A release hands the given seat status to the inherited update routine.
 */
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Licensing
{
    internal class SeatReservationService : SeatLicenseManager, ISeatReservationService
    {
        private readonly IAccountApiWebServiceClient accountApiClient;
        private readonly ISeatStorage m_SeatStorage;
        private readonly IHardwareIdGetter m_HardwareIdGetter;
        private readonly ICrossProcessCommunication m_CrossProcessCommunication;
        private readonly IConfigurationStorage m_IConfigurationStorage;
        private readonly IAuthenticationStorage m_AuthenticationStorage;
        private readonly IDE m_IDE;

        public SeatReservationService(IAvailableFeaturesCache featuresCache,
            IAccountApiWebServiceClient accountApiClient,
            ISeatStorage seatStorage,
            IHardwareIdGetter hardwareIdGetter,
            ICrossProcessCommunication crossProcessCommunication,
            IConfigurationStorage configurationStorage,
            IAuthenticationStorage authenticationStorage,
            IAuthenticationInformationProvider authenticationInformationProvider,
            IJwtSignatureChecker signatureChecker,
            ITimeProvider timeProvider,
            IDE iDE,
            PrideZa.Common.IProductVersionGetter productVersionGetter) : base(
                featuresCache, accountApiClient, seatStorage, configurationStorage,
                authenticationStorage, hardwareIdGetter, crossProcessCommunication, signatureChecker,
                authenticationInformationProvider, timeProvider, iDE, productVersionGetter)
        {
            this.accountApiClient = accountApiClient;
            m_SeatStorage = seatStorage;
            m_HardwareIdGetter = hardwareIdGetter;
            m_CrossProcessCommunication = crossProcessCommunication;
            m_IConfigurationStorage = configurationStorage;
            m_AuthenticationStorage = authenticationStorage;
            m_IDE = iDE;
        }

        /// <summary>
        /// Static, so one logger is shared by all instances of this service.
        /// </summary>
        private static readonly IIdeaLogger log = LoggerFactory.Create<FeatureChecker>();

        /// <summary>
        /// The nested callbacks return no value, so the result is passed out through the captured
        /// retVal variable. The method returns whatever ReserveSeatAsync2 assigned, or null if it
        /// was never assigned.
        /// </summary>
        public async Task<ISeatReservation> ReserveSeatAsync(FeatureId[] checkedFeatures, CancellationToken cancellationToken, EmbeddedOperationMode embeddedOperationMode = EmbeddedOperationMode.StandaloneMode)
        {
            log.LogTrace("Trying to reserve seat... for checkedFeatures {checkedFeatures}, embeddedOperationMode {embeddedOperationMode}", string.Join(",", checkedFeatures), embeddedOperationMode);
            ISeatReservation retVal = null;
            // Both wrappers get true as their flag argument only in StandaloneMode; every other
            // mode passes false.
            await m_CrossProcessCommunication.ExecuteActionWithSharedDataAsync(async data =>
            {
                await m_CrossProcessCommunication.ExecuteActionInCriticalSectionAsync(async () =>
                {
                    // Runs inside the critical section, which is itself nested within the shared
                    // data action, so the reservation happens under both wrappers.
                    retVal = await ReserveSeatAsync2(checkedFeatures, cancellationToken, embeddedOperationMode).ConfigureAwait(false);
                }, embeddedOperationMode == EmbeddedOperationMode.StandaloneMode).ConfigureAwait(false);
                // Runs after the critical section finishes, whatever reservation result came back,
                // so the shared data is always flagged as changed once a reservation attempt
                // completes.
                data.SetDataChanged(true);
                log.LogInformation("ReserveSeatAsync ended");
            }, embeddedOperationMode == EmbeddedOperationMode.StandaloneMode).ConfigureAwait(false);
            return retVal;
        }

        /// <summary>
        /// The cancellation token is not forwarded. The status goes to UpdateSeatStatusAsync with
        /// true as its second argument, together with the mode.
        /// </summary>
        public async Task ReleaseSeatForAllAppsAsync(ISeatStatus seatStatus, CancellationToken cancellationToken, EmbeddedOperationMode embeddedOperationMode)
        {
            await UpdateSeatStatusAsync(seatStatus, true, embeddedOperationMode).ConfigureAwait(false);
        }
    }
}
