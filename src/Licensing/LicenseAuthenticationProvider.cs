namespace Licensing
{
    using PrideZa.Diagnostics;
    using PrideZa.License.Auth;
    using PrideZa.License.Tools;

    /// <summary>
    /// Provides methods for accessing authentication information in the PrideZa.License namespace.
    /// </summary>
    internal class LicenseAuthenticationProvider : LicenseValidatorBase, IAuthenticationInformationProvider
    {
        #region Private Fields

        /// <summary>
        /// Logger implementation
        /// </summary>
        private static readonly PrideZa.Diagnostics.IIdeaLogger logger = PrideZa.Diagnostics.IdeaLogManager.GetLogger("CalcEngine.License.AuthenticationInformationProvider", PrideZa.Diagnostics.LoggerCreationOptions.CreateChild);

        /// <summary>
        /// Interface for storage of authentication information
        /// </summary>
        private readonly IAuthenticationStorage authenticationStorage;

        /// <summary>
        /// Interface for logging diagnostics information to a diagnostic storage.
        /// </summary>
        private readonly IDiagnosticsScopeSetter diagnosticsScopeSetter;

        /// <summary>
        /// Interface for providing access tokens.
        /// </summary>
        private readonly IAccessTokenProvider accessTokenProvider;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseAuthenticationProvider"/> class.
        /// </summary>
        /// <param name="authenticationStorage">Provider of known machines.</param>
        /// <param name="diagnosticsScopeSetter">Diagnostics logger.</param>
        /// <param name="accessTokenProvider">Access token provider.</param>
        /// <param name="ide">Passed to the base validator.</param>
        public LicenseAuthenticationProvider(IAuthenticationStorage authenticationStorage, IDiagnosticsScopeSetter diagnosticsScopeSetter, IAccessTokenProvider accessTokenProvider, IDE ide)
            : base(ide)
        {
            this.authenticationStorage = authenticationStorage;
            this.diagnosticsScopeSetter = diagnosticsScopeSetter;
            this.accessTokenProvider = accessTokenProvider;
        }

        #endregion Public Constructors

        #region Public Methods

        /// <inheritdoc/>
        public AuthenticatedUserInformation GetAuthenticatedUserInformation()
        {
            logger.Debug("GetAuthenticationInformation start.");
            AuthenticatedUserStatus authenticationInformation = this.authenticationStorage.GetAuthenticatedUserStatus();
            if (authenticationInformation != null)
            {
                // The diagnostics scope is set before validation, so anything logged during
                // ValidateToken is already tagged with this user.
                this.diagnosticsScopeSetter.SetUserScope(authenticationInformation.GetUserInformation());

                // The user name is read null-conditionally here, so a stored status without user
                // details still reaches token validation with a null name.
                this.ValidateToken(authenticationInformation.GetUserInformation()?.GetUserName(), authenticationInformation.GetJwtToken());

                // A stored status alone is not enough; user details are returned only when an
                // authorization key is present.
                if (authenticationInformation.AuthorizationToken != null)
                {
                    logger.Debug($"GetAuthenticatedUserInformation for user {authenticationInformation.GetUserInformation().GetUserName()} using authorization key");
                    return authenticationInformation.GetUserInformation();
                }

                logger.Debug($"GetAuthenticatedUserInformation for user {authenticationInformation.GetUserInformation().GetUserName()} no authorization key found");
                // A stored user without an authorization key gets the same null result as no
                // stored user, but the diagnostics scope keeps that user and the cached token is
                // left in place.
                return null;
            }
            else
            {
                logger.Debug("GetAuthenticationInformation not retrieved.");
                // Clearing the scope keeps later diagnostics from being tagged with a user who is
                // no longer stored.
                this.diagnosticsScopeSetter.SetUserScope(null);
                // The cached access token is dropped along with the scope, so no token outlives
                // the stored sign-in status.
                this.accessTokenProvider.ClearToken();
            }

            // This is reached only through the branch where no status was stored.
            return null;
        }
        #endregion Public Methods
    }
}
