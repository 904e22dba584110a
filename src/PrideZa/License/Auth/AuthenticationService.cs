using System.Threading;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using System.Threading.Tasks;

namespace PrideZa.License.Auth
{
    /// <summary>
    /// Public sign-in entry point. It takes the auth mutex only when running outside the studio
    /// process.
    /// </summary>
    internal class AuthenticationService : AuthenticationHandlerBase, IAuthenticationService
    {
        #region Private members

        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.auth.authentication");

        private readonly IConfigurationStorage licenseConfigurationStorage;

        private readonly ICrossProcessCommunication crossProcessCommunication;

        #endregion Private members

        #region Construction

        public AuthenticationService(
            IAuthenticationWebServiceClient webClient,
            IConfigurationStorage licenseConfigurationStorage,
            IAuthenticationStorage authenticationStorage,
            ICrossProcessCommunication crossProcessCommunication,
            IDiagnosticsScopeSetter diagnosticsScopeSetter,
            ILicenseAppRunner licenseAppRunner,
            IDE de,
            IAccessTokenProvider accessTokenProvider,
            IAvailableFeaturesCacheStorage availableFeaturesCacheStorage,
            IAccountApiWebServiceClient accountApiWebServiceClient
        )
            : base(
                webClient,
                licenseConfigurationStorage,
                authenticationStorage,
                crossProcessCommunication,
                diagnosticsScopeSetter,
                licenseAppRunner,
                de,
                accessTokenProvider,
                availableFeaturesCacheStorage,
                accountApiWebServiceClient
            )
        {
            ideaLogger.LogTrace("Constructing...");

            this.licenseConfigurationStorage = licenseConfigurationStorage;
            this.crossProcessCommunication = crossProcessCommunication;
        }

        #endregion Construction

        /// <summary>
        /// Signs in a license user using the supplied operation mode (EmbeddedOperationMode.LauncherMode or EmbeddedOperationMode.EmbeddedMode).
        /// </summary>
        /// <param name="userName">The user name to be used for the authentication.</param>
        /// <param name="password">The user password to be used for the authentication.</param>
        /// <param name="rememberUserName">Should the user name be remembered for subsequent authentications.</param>
        /// <param name="rememberPassword">Should the user password be remembered for subsequent authentications. </param>
        /// <param name="signInMode">The operation mode - EmbeddedOperationMode.LauncherMode or EmbeddedOperationMode.EmbeddedMode</param>
        /// <param name="cancellationToken">A token that can be used to notify the asynchronous operation that it should be canceled.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        public async Task<string> SignInAsync(
            string userName,
            string password, 
            bool rememberUserName, 
            bool rememberPassword, 
            EmbeddedOperationMode signInMode,
            CancellationToken cancellationToken)
        {
            // In launcher mode sign-in takes the mutex, so it cannot overlap a renewal running in
            // another process.
            if (signInMode == EmbeddedOperationMode.LauncherMode)
            {
                await crossProcessCommunication
                    .WithAuthMutexAsync(async () =>
                    {
                        await SignInInternalAsync(
                            userName, 
                            password, 
                            rememberUserName, 
                            rememberPassword, 
                            cancellationToken)
                            .ConfigureAwait(false);
                    },
                    reportUnauthorized: true)
                    .ConfigureAwait(false);
            }
            else if (signInMode == EmbeddedOperationMode.EmbeddedMode)
            {
                // We are in the studio application itself,
                // meaning we are already in the auth sign in mutex
                await SignInInternalAsync(
                        userName, 
                        password, 
                        rememberUserName, 
                        rememberPassword, 
                        cancellationToken)
                        .ConfigureAwait(false);
            }

            // Any other mode value skips sign-in entirely, yet still returns the user name.
            return userName;
        }

        /// <summary>
        /// The credentials, remember flags and mode are ignored, and SSO sign-in never takes the
        /// auth mutex in any mode.
        /// </summary>
        public async Task<string> SignInMicrosoftAsync(
            string userName,
            string password,
            bool rememberUserName,
            bool rememberPassword,
            EmbeddedOperationMode signInMode,
            CancellationToken cancellationToken)
        {
            return await SigninMicrosoftInternal(cancellationToken).ConfigureAwait(false);
        }

        public async Task<string> SignInGoogleAsync(
            string userName,
            string password,
            bool rememberUserName,
            bool rememberPassword,
            EmbeddedOperationMode signInMode,
            CancellationToken cancellationToken)
        {
            return await SigninGoogleInternal(cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Performs a sign out for the authenticated user and removes the refresh token and access tokens.
        /// </summary>
        /// <param name="cancellationToken">A token that can be used to notify the asynchronous operation that it should be canceled.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        public async Task SignOutAsync(CancellationToken cancellationToken)
        {
            // Just wrap the base sign out operation (without checking if we are in launcher or studio mode)
            await SignOutInternalAsync(cancellationToken)
                .ConfigureAwait(false);
        }
    }
}
