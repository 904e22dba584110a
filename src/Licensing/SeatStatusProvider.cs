/*
 * Reports and reserves license seats on top of the inherited seat license manager. Both public
 * methods pass a local function to crossProcessCommunication.ExecuteExclusivelyAsync, and that
 * function fetches a seat token through the inherited GetSeatTokenAsync. GetSeatStatusAsync turns
 * a missing token into a null result. EnsureSeatReservedAsync instead throws
 * ApplicationNotAuthorizedException, and when a token exists it checks the requested features
 * against it.
 */
namespace Licensing {
  using PrideZa.Diagnostics;
  using PrideZa.License.Auth;
  using PrideZa.License.Seat;
  using PrideZa.License.Tools;
  using System;
  using System.Linq;
  using System.Threading;
  using System.Threading.Tasks;

  internal class SeatStatusProvider : SeatLicenseManager, ISeatStatusProvider {
    private readonly ICrossProcessCommunication crossProcessCommunication;
    private readonly IAccountApiWebServiceClient accountApiClient;
    private readonly IAuthenticationInformationProvider authenticationInformationProvider;

    public SeatStatusProvider(IAvailableFeaturesCache availableFeaturesCache, IAccountApiWebServiceClient accountApiClient, ISeatStorage seatStorage, IConfigurationStorage configurationStorage, IAuthenticationStorage authenticationStorage, IHardwareIdGetter hardwareIdGetter, ICrossProcessCommunication crossProcessCommunication, IJwtSignatureChecker jwtSignatureChecker, IAuthenticationInformationProvider authenticationInformationProvider, ITimeProvider timeProvider, IDE ide, PrideZa.Common.IProductVersionGetter productVersionGetter)
        : base(availableFeaturesCache, accountApiClient, seatStorage, configurationStorage, authenticationStorage, hardwareIdGetter, crossProcessCommunication, jwtSignatureChecker, authenticationInformationProvider, timeProvider, ide, productVersionGetter) {
      this.crossProcessCommunication = crossProcessCommunication;
      this.accountApiClient = accountApiClient;
      this.authenticationInformationProvider = authenticationInformationProvider;
    }

    /// <summary>
    /// A single static logger is shared by every instance of this provider.
    /// </summary>
    private static readonly IIdeaLogger Logger = IdeaLoggerFactory.Create("7", LoggerCreationOptions.DoNotPrefixCategory);

    public async Task<ISeatStatus> GetSeatStatusAsync(EmbeddedOperationMode signInMode, CancellationToken cancellationToken) {
      Logger.LogDebug("8", null);
      // Only StandaloneMode allows UI during the exclusive section; any other mode passes false.
      bool operatesWithUi = signInMode == EmbeddedOperationMode.StandaloneMode;
      // The local function below assigns this variable during the exclusive call, and it is read
      // only after that call has been awaited.
      SeatStatus result = null;
      Func<Task> func = ReserveSeatAsync;
      await crossProcessCommunication.ExecuteExclusivelyAsync(func, operatesWithUi: operatesWithUi).ConfigureAwait(continueOnCapturedContext: false);
      // The result stays null when no seat token was obtained, and the caller then receives null
      // instead of an exception.
      if (result != null) {
        Logger.LogInformation("41", new object[4] {
          "seat",
          result.Edition,
          result.ValidTo,
          result.Features.Select((IFeature feature) => feature.Id).ToList()
        });
      }
      else {
        Logger.LogInformation("45", new object[1] {
          "TokenEmpty"
        });
      }
      return result;

      // The status is logged and built only from a non-null token, so a failed fetch leaves the
      // result unset.
      async Task ReserveSeatAsync() {
        SeatToken seatToken = await GetSeatTokenAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
        if (seatToken != null) {
          Logger.LogInformation("13", new object[1] {
            seatToken.Features
          });
          LogLicenseEdition(seatToken);
          result = new SeatStatus(seatToken);
        }
      }
    }

    public async Task EnsureSeatReservedAsync(FeatureId[] checkedFeatures, CancellationToken cancellationToken) {
      Logger.LogDebug("8", null);
      Func<Task> func = ReserveAuthorizedSeatAsync;
      // Unlike GetSeatStatusAsync, this call always allows UI, whatever the caller's mode.
      await crossProcessCommunication.ExecuteExclusivelyAsync(func, operatesWithUi: true).ConfigureAwait(continueOnCapturedContext: false);

      async Task ReserveAuthorizedSeatAsync() {
        SeatToken seatToken = await GetSeatTokenAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
        // Without a token the caller gets an exception that carries two suggested actions: sign
        // in, or select a license.
        if (seatToken == null) {
          ApplicationNotAuthorizedException exception = new ApplicationNotAuthorizedException("11");
          exception.Actions.Add(LicenseAction.CreateSignIn());
          exception.Actions.Add(LicenseAction.CreateSelectLicense());
          throw exception;
        }
        Logger.LogInformation("15", new object[1] {
          seatToken.Features
        });
        LogLicenseEdition(seatToken);
        // Passing null for checkedFeatures reserves the seat without checking any features.
        if (checkedFeatures != null) {
          // The token's feature identifiers are converted to features before they are compared
          // with the requested ones.
          EnsureFeaturesAuthorized(FeatureIdExtensions.ToFeatures(seatToken.Features), checkedFeatures);
          Logger.LogDebug("50", null);
        }
      }
    }
  }
}
