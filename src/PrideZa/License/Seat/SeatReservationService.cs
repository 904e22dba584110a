/*
 * Reserves seats for callers and releases them for all applications, leaving the token work to
 * SeatTokenHandlerBase. ReserveSeatAsync nests the base class's ReserveSeatInternalAsync inside
 * cross-process communication and then the seat mutex, the same nesting order SeatRenewer uses.
 * Afterwards it marks this process registered in the communication data. Both wrappers get a flag
 * that is true only in StandaloneMode. Releasing for all apps calls the base ReleaseSeatAsync with
 * true as its second argument, whereas SeatReservation.Dispose passes false.
 */
using System.Threading.Tasks;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Tools;
using System.Linq;
using System.Threading;
using PrideZa.License.Exceptions;
using PrideZa.Common;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// The seat registration service.
	/// </summary>
	internal class SeatReservationService: SeatTokenHandlerBase, ISeatReservationService
	{
		#region Fields

		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.seat.service", LoggerCreationOptions.WithPerformanceLogging);

		private readonly IAccountApiWebServiceClient accountApiWebServiceClient;

		private readonly ISeatStorage seatStorage;

		private readonly IHardwareIdGetter hardwareIdGetter;
		
		private readonly ICrossProcessCommunication crossProcessCommunication;

		private readonly IConfigurationStorage configurationStorage;

		private readonly IAuthenticationStorage authenticationStorage;

		private readonly IDE de;
		#endregion

		#region Constructror
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="availableFeaturesCache">Available features cache.</param>
		/// <param name="accountApiWebServiceClient">Account web API client.</param>
		/// <param name="seatStorage">Seat storage.</param>
		/// <param name="hardwareIdGetter">Hardware ID getter.</param>
		/// <param name="crossProcessCommunication">Cross process communication.</param>
		/// <param name="configurationStorage">Configuration storage.</param>
		/// <param name="authenticationStorage">Authentication storage.</param>
		/// <param name="seatTokenSignatureChecker">Seat token signature checker.</param>
		/// <param name="timeProvider">Time provider.</param>
		/// <param name="de">Desktop engineer</param>
		/// <param name="authenticationInformationProvider">Authentication information provider.</param>
		/// <param name="productVersionGetter">Product version getter.</param>
		public SeatReservationService(
			IAvailableFeaturesCache availableFeaturesCache,
			IAccountApiWebServiceClient accountApiWebServiceClient,
			ISeatStorage seatStorage,
			IHardwareIdGetter hardwareIdGetter,
			ICrossProcessCommunication crossProcessCommunication,
			IConfigurationStorage configurationStorage,
			IAuthenticationStorage authenticationStorage,
			IAuthenticationInformationProvider authenticationInformationProvider,
			IJwtSignatureChecker seatTokenSignatureChecker,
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
			// These dependencies are kept as fields in addition to being handed to the base class
			// constructor.
			this.accountApiWebServiceClient = accountApiWebServiceClient;
			this.seatStorage = seatStorage;
			this.hardwareIdGetter = hardwareIdGetter;
			this.crossProcessCommunication = crossProcessCommunication;
			this.configurationStorage = configurationStorage;
			this.authenticationStorage = authenticationStorage;
			this.de = de;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns whatever ReserveSeatInternalAsync produces; if it throws, the exception
		/// propagates and the process is not marked registered.
		/// </summary>
		public async Task<ISeatReservation> ReserveSeatAsync(
			FeatureId[] checkedFeatures,
			CancellationToken cancellationToken,
			EmbeddedOperationMode embeddedOperationMode = EmbeddedOperationMode.StandaloneMode)
		{
			ideaLogger.LogDebug(
				"Reserving seat with checked features {CheckedFeatures} and mode {EmbeddedOperationMode}...",
				string.Join(", ", checkedFeatures),
				embeddedOperationMode);

			// Written from inside the nested lambdas and read only after both awaits complete.
			ISeatReservation seatReservation = null; 

			await this.crossProcessCommunication.CommunicateAsync(async communicationData =>
			{
				// The mutex flag mirrors the outer one: true for StandaloneMode, false for any
				// other mode.
				await this.crossProcessCommunication.WithSeatMutexAsync(
					async () => 
				{
						seatReservation = await this.ReserveSeatInternalAsync(checkedFeatures, cancellationToken, embeddedOperationMode).ConfigureAwait(false);
				}, embeddedOperationMode == EmbeddedOperationMode.StandaloneMode).ConfigureAwait(false);

				// Set only after the reservation finished without throwing, on the same
				// communication data whose ThisProcessIsMaster flag SeatRenewer reads.
				communicationData.ThisProcessIsRegistered = true;

				ideaLogger.LogDebug("Seat successfully reserved.");
			}, embeddedOperationMode == EmbeddedOperationMode.StandaloneMode).ConfigureAwait(false);

			return seatReservation;
		}

		/// <summary>
		/// Neither CommunicateAsync nor WithSeatMutexAsync is entered here. The true argument is
		/// what separates this from the per-reservation release in SeatReservation.Dispose.
		/// </summary>
		public async Task ReleaseSeatForAllAppsAsync(ISeatStatus seatStatus, CancellationToken cancellationToken, EmbeddedOperationMode embeddedOperationMode)
		{
			await this.ReleaseSeatAsync(seatStatus, true, embeddedOperationMode).ConfigureAwait(false);
		}
		#endregion
	}
}
