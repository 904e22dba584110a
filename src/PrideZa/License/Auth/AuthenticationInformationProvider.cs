/*
 * Reports who is signed in by reading the authenticated user status from storage, and refreshes
 * the diagnostics scope tags and base-class data-exchange values from it on every call. A stored
 * status without a refresh token counts as signed out. When no status is stored, the tags are
 * cleared and the cached access token is dropped.
 */
using PrideZa.Diagnostics;
using PrideZa.License.Tools;

namespace PrideZa.License.Auth
{
    internal class AuthenticationInformationProvider : UserIdentityReportedBase, IAuthenticationInformationProvider
    {
        #region Private members

        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.auth.statusprovider", LoggerCreationOptions.Verbose);

        private readonly IAuthenticationStorage authenticationStorage;

        private readonly IDiagnosticsScopeSetter diagnosticsScopeSetter;

        private readonly IAccessTokenProvider accessTokenProvider;

        #endregion Private members

        #region Construction

        public AuthenticationInformationProvider(
            IAuthenticationStorage authenticationStorage,
            IDiagnosticsScopeSetter diagnosticsScopeSetter,
            IAccessTokenProvider accessTokenProvider,
            IDE de
        )
            : base(de)
        {
            this.authenticationStorage = authenticationStorage;
            this.diagnosticsScopeSetter = diagnosticsScopeSetter;
            this.accessTokenProvider = accessTokenProvider;
        }

        #endregion Construction

        /// <summary>
        /// Gets the authenticated user informations. 
        /// </summary>
        public AuthenticatedUserInformation? GetAuthenticatedUserInformation()
        {
            ideaLogger.LogDebug("Getting the authenticated user information...");

            var authenticatedUserStatus = authenticationStorage.LoadAuthenticatedUserStatus();

            if (authenticatedUserStatus != null)
            {
                // Setup the default idea diagnostic scope values
                diagnosticsScopeSetter.SetGlobalIdeaDiagnosticsScopeTags(authenticatedUserStatus.UserInformation);

                // Tags and data-exchange values are set before the refresh-token check, so they
                // reflect the stored user even when null is returned below.
                SetDataExchangeValues(authenticatedUserStatus.UserInformation?.Username, authenticatedUserStatus.AccessToken);

                if (authenticatedUserStatus.RefreshToken != null)
                {
                    ideaLogger.LogDebug(
                        "User '{UserName}' with account id '{UserAccountId}' is authenticated.",
                        authenticatedUserStatus.UserInformation.Username,
                        authenticatedUserStatus.UserInformation.UserAccountId);

                    return authenticatedUserStatus.UserInformation;
                }
                else
                {
                    ideaLogger.LogDebug(
                        "User '{UserName}' with account id '{UserAccountId}' was authenticated, but his refresh token is not valid anymore. Considering unauthenticated.",
                        authenticatedUserStatus.UserInformation.Username,
                        authenticatedUserStatus.UserInformation.UserAccountId);

                    // This is the state ObtainTokensAsync stores after the service rejects a
                    // refresh token: the user information is kept, but both tokens are null.
                    return null;
                }
            }
            else
            {
                ideaLogger.LogDebug("User is not authenticated.");

                // Setup the default idea diagnostic scope values
                diagnosticsScopeSetter.SetGlobalIdeaDiagnosticsScopeTags(null);

                // The cached access token is cleared only in this branch; the no-refresh-token
                // branch above leaves it.
                accessTokenProvider.ClearCachedAccessToken();

                return null;
            }
        }
    }
}
