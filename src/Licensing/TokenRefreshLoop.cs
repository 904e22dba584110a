/*
 * Waits for cross-process messages and refreshes tokens through the inherited authentication
 * service whenever a message is a refresh-token request. The constructor wraps RunRefreshLoopAsync
 * in a PeriodicTask, which owns when it runs. Each run awaits a single ReceiveAsync call whose
 * handler tests the message and awaits RefreshTokensAsync with that run's cancellation token.
 * Dispose releases the PeriodicTask.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.License.Auth;
using PrideZa.License.Tools;
using PrideZa.Diagnostics;

namespace Licensing
{
    internal class TokenRefreshLoop : AuthenticationService, IDisposable
    {
        private bool disposed = false;

        private PeriodicTask refreshTask;

        private readonly ICrossProcessCommunication crossProcessCommunication;

        /// <summary>
        /// Passed as the first argument to the PeriodicTask built in the constructor.
        /// </summary>
        private readonly TimeSpan getCodeVerifierTimeout = TimeSpan.FromSeconds(4);

        public TokenRefreshLoop(IAuthenticationWebServiceClient authenticationWebServiceClient, IConfigurationStorage configurationStorage, IAuthenticationStorage authenticationStorage, ICrossProcessCommunication crossProcessCommunication, IDiagnosticsScopeSetter diagnosticsScopeSetter, ILicenseAppRunner licenseAppRunner, IDE ideType) : base(authenticationWebServiceClient, configurationStorage, authenticationStorage, crossProcessCommunication, diagnosticsScopeSetter, licenseAppRunner, ideType, null, null, null)
        {
            log.Info($"Constructor");
            this.refreshTask = new PeriodicTask(getCodeVerifierTimeout, false, "CrossProcess code verifier for refresh token", RunRefreshLoopAsync);
            this.crossProcessCommunication = crossProcessCommunication;
        }

        private static readonly IIdeaLogger log = LogFactory.Create("CrossProcessAccessTokenStorage", LoggerCreationOptions.Lazy);

        protected async Task RunRefreshLoopAsync(CancellationToken cancellationToken)
        {
            bool messageHandled = false;
            // The handler is async, so a refresh request keeps this run awaiting until
            // RefreshTokensAsync finishes, assuming ReceiveAsync awaits its handler.
            await crossProcessCommunication.ReceiveAsync(async message =>
            {
                messageHandled = message.IsRefreshTokenRequest();
                if (messageHandled)
                {
                    log.Debug($"Refresh tokens - started");
                    // The run's token is passed on, so cancelling the periodic task also cancels a
                    // refresh that is in progress.
                    await RefreshTokensAsync(cancellationToken).ConfigureAwait(false);
                    log.Debug($"Refresh tokens - ended");
                }
            }, true).ConfigureAwait(false);
        }

        protected virtual void ReleaseResources(bool disposing)
        {
            log.Info($"Dispose - started");
            // The disposed flag makes repeat calls skip the cleanup, but they still write both log
            // lines.
            if (!disposed)
            {
                if (disposing)
                {
                    if (refreshTask != null)
                    {
                        refreshTask.Dispose();
                        // Clearing the field after disposal keeps a second call from disposing the
                        // same task again.
                        refreshTask = null;
                    }
                }
                disposed = true;
            }
            log.Info($"Dispose - ended");
        }

        public void Dispose()
        {
            ReleaseResources(true);
            GC.SuppressFinalize(this);
        }
    }
}
