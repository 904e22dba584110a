/*
 * Signs a user in or out against an authentication web service and keeps the resulting refresh and
 * access tokens, plus any remembered credentials, in an authentication storage. Password sign-in
 * and the Microsoft and Google single sign-on paths each build an AuthenticatedUserStatus and pass
 * it to StoreAccessAndRefresToken. That method updates the diagnostics scope tags and the
 * data-exchange values from UserIdentityReportedBase, then saves the status and the remembered
 * credentials. ObtainTokensAsync runs inside the auth mutex and loops until it has tokens: it
 * renews with the stored refresh token, falls back to stored credentials, and otherwise runs the
 * license process that shows the sign-in dialog. Sign-out clears the stored status, the
 * diagnostics tags, the cached access token and the cached feature list.
 */
using PrideZa.Common;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using PrideZa.Common.Tools;
using PrideZa.SupportCenterConnector;
using System.Collections.Generic;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Auth
{
    /// <summary>
    /// Derives from UserIdentityReportedBase for SetDataExchangeValues, which every sign-in and
    /// every successful token renewal calls to publish the user name and access token.
    /// </summary>
    internal class AuthenticationHandlerBase : UserIdentityReportedBase
    {
        #region Private members

        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.auth.handlerbase", LoggerCreationOptions.Verbose);

        private readonly IAuthenticationWebServiceClient webClient;

        private readonly IConfigurationStorage licenseConfigurationStorage;

        private readonly IAuthenticationStorage authenticationStorage;

        /// <summary>
        /// Supplies WithAuthMutexAsync, which wraps the whole check, renew and sign-in sequence in
        /// ObtainTokensAsync.
        /// </summary>
        private readonly ICrossProcessCommunication crossProcessCommunication;

        private readonly IDiagnosticsScopeSetter diagnosticsScopeSetter;

        /// <summary>
        /// Runs the license process in AuthenticateUser mode when no usable credentials are stored;
        /// ObtainTokensAsync then rereads storage to learn whether that process signed the user in.
        /// </summary>
        private readonly ILicenseAppRunner licenseAppRunner;

        private readonly IAccessTokenProvider accessTokenProvider;

        private readonly IAvailableFeaturesCacheStorage availableFeaturesCacheStorage;

        /// <summary>
        /// Queried after single sign-on so that the placeholder user name can be replaced with the
        /// account's real user name.
        /// </summary>
        private readonly IAccountApiWebServiceClient accountApiWebServiceClient;

        #endregion Private members

        #region Construction

        /// <summary>
        /// Only stores the dependencies; the IDE instance goes to the base class.
        /// </summary>
        public AuthenticationHandlerBase(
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
        ) : base(de)
        {
            ideaLogger.LogTrace("Constructing...");

            this.webClient = webClient;
            this.licenseConfigurationStorage = licenseConfigurationStorage;
            this.authenticationStorage = authenticationStorage;
            this.crossProcessCommunication = crossProcessCommunication;
            this.diagnosticsScopeSetter = diagnosticsScopeSetter;
            this.licenseAppRunner = licenseAppRunner;
            this.accessTokenProvider = accessTokenProvider;
            this.availableFeaturesCacheStorage = availableFeaturesCacheStorage;
            this.accountApiWebServiceClient = accountApiWebServiceClient;
        }

        #endregion Construction

        #region Protected methods

        /// <summary>
        /// Authenticates a user using the provided credentials.
        /// If the authentication is successful, the refresh and access tokens are stored.
        /// </summary>
        /// <param name="userName">The user name to be used for the authentication.</param>
        /// <param name="password">The user password to be used for the authentication.</param>
        /// <param name="rememberUserName">Should the user name be remembered for subsequent authentications.</param>
        /// <param name="keepSeatReserved">Should the user password be remembered for subsequent authentications.</param>
        /// <param name="cancellationToken">A token that can be used to notify the asynchronous operation that it should be canceled.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        protected async Task SignInInternalAsync(
            string userName,
            string password,
            bool rememberUserName,
            bool keepSeatReserved,
            CancellationToken cancellationToken)
        {
            // Only the user name and flags are logged; the password is kept out of the log.
            ideaLogger.LogDebug(
                "Authenticating user: user name = '{UserName}', remember user name = {RememberUserName}, keep seat reserved = {KeepSeatReserved}.",
                userName,
                rememberUserName,
                keepSeatReserved);

            // Perform the web sign-in request and obtain the result
            var result = await webClient.SignInAsync(
                userName,
                password,
                cancellationToken
                ).ConfigureAwait(false);
            // Both tokens come from one response, and the license and account ids are copied from
            // the access token so that later renewals in ObtainTokensAsync can compare them with
            // the ids of the new token.
            var refreshToken = result.RefreshToken;
            var accessToken = result.AccessToken;

            // SingleSignOnMode false makes AuthenticationStorage keep this status under its v2
            // target and clear the single sign-on target.
            var authenticatedUserStatus = new AuthenticatedUserStatus
            {
                UserInformation = new AuthenticatedUserInformation
                {
                    Username = userName,
                    LicenseId = accessToken.LicenseId,
                    UserAccountId = accessToken.UserAccountId
                },
                RefreshToken = refreshToken,
                AccessToken = accessToken,
                SingleSignOnMode = false
            };

            // keepSeatReserved is the flag that decides whether the password itself is remembered;
            // see StoreAccessAndRefresToken.
            StoreAccessAndRefresToken(userName, password, rememberUserName, keepSeatReserved, authenticatedUserStatus);
        }

        /// <summary>
        /// The local function binds the Microsoft OIDC client, so SigninSsoInternal can share the
        /// storing and user-name lookup with the Google path.
        /// </summary>
        protected async Task<string> SigninMicrosoftInternal(CancellationToken cancellationToken)
        {
            async Task<(RefreshToken RefreshToken, AccessToken AccessToken)> SignInSso() =>
                await webClient.SignInSsoInternalAsync(OidcClientName.MicrosoftClient, cancellationToken);
            
            return await SigninSsoInternal(SignInSso, cancellationToken);
        }

        /// <summary>
        /// Same flow as the Microsoft path, with the Google OIDC client.
        /// </summary>
        protected async Task<string> SigninGoogleInternal(CancellationToken cancellationToken)
        {
            async Task<(RefreshToken RefreshToken, AccessToken AccessToken)> SignInSso() =>
                await webClient.SignInSsoInternalAsync(OidcClientName.GoogleClient, cancellationToken);

            return await SigninSsoInternal(SignInSso, cancellationToken);
        }
        
        /// <summary>
        /// Runs the given provider sign-in and stores the tokens under a placeholder user name. It
        /// then asks the account API for the real user name and stores the status again, returning
        /// that name.
        /// </summary>
        private async Task<string> SigninSsoInternal(
            Func<Task<(RefreshToken RefreshToken, AccessToken AccessToken)>> signInSso,
            CancellationToken cancellationToken)
        {
            var result = await signInSso();

            var refreshToken = result.RefreshToken;
            var accessToken = result.AccessToken;
            // Placeholder that stays in storage until GetMeAsync supplies the real user name.
            var username = "SingleSignOn";

            var authenticatedUserStatus = new AuthenticatedUserStatus
            {
                UserInformation = new AuthenticatedUserInformation
                {
                    Username = username,
                    LicenseId = accessToken.LicenseId,
                    UserAccountId = accessToken.UserAccountId
                },
                RefreshToken = refreshToken,
                AccessToken = accessToken,
                SingleSignOnMode = true
            };

            // The status is stored before the account API is called, with an empty password and
            // both remember flags false. As a result SaveStoredUserCredentials receives null,
            // which clears any remembered credentials.
            StoreAccessAndRefresToken(username, "", false, false, authenticatedUserStatus);

            try
            {
                // Any exception from this call is handled by the catch below.
                var meResponse = await accountApiWebServiceClient.GetMeAsync(cancellationToken);

                // Update the username in the stored authenticated user status
                username = meResponse.Username;
                // The same status object is reused, so only the user name changes; the tokens and
                // ids from the provider sign-in stay as they were.
                authenticatedUserStatus.UserInformation.Username = meResponse.Username;
                // Storing again also refreshes the diagnostics tags and data-exchange values with
                // the real user name.
                StoreAccessAndRefresToken(username, "", false, false, authenticatedUserStatus);
                return username;
            }
            catch
            {
                // On any failure the stored status is replaced by one with empty user information
                // and no tokens, so later loads find no refresh token and treat the user as signed
                // out. SingleSignOnMode defaults to false, so this status goes to the v2 target
                // and the single sign-on target is cleared; the exception is then rethrown.
                StoreAccessAndRefresToken(username, "", false, false,
                    new AuthenticatedUserStatus
                    {
                        UserInformation = new AuthenticatedUserInformation {}
                    });
                throw;
            }
        }

        /// <summary>
        /// Signs out an authenticated user by invalidating both the access and refresh tokens.
        /// </summary>
        /// <param name="cancellationToken">A token that can be used to notify the asynchronous operation that it should be canceled.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        public async Task SignOutInternalAsync(CancellationToken cancellationToken)
        {
            ideaLogger.LogTrace("Signing the user out.");

            // When no status is stored, nothing is sent to the web service, but the diagnostics
            // tags and caches at the end are still cleared.
            var authenticatedUserStatus = authenticationStorage.LoadAuthenticatedUserStatus();

            if (authenticatedUserStatus != null)
            {
                if (authenticatedUserStatus.RefreshToken != null)
                {
                    ideaLogger.LogDebug(
                        "Signing out user '{UserName}'.",
                        authenticatedUserStatus.UserInformation.Username);

                    // If this call throws, the stored status is not removed and the tags and
                    // caches below are not cleared.
                    await webClient
                        .SignOutAsync(authenticatedUserStatus.RefreshToken, cancellationToken)
                        .ConfigureAwait(false);
                }
                else
                {
                    ideaLogger.LogDebug(
                        "The user '{UserName}' does not have a valid refresh token. Skipping the sign out.",
                        authenticatedUserStatus.UserInformation.Username);
                }

                ideaLogger.LogInformation("User '{UserName}' successfully signed out.", authenticatedUserStatus.UserInformation.Username);
                // Saving null clears both the v2 and the single sign-on status targets. Remembered
                // credentials are left alone, but with no stored status ObtainTokensAsync will not
                // use them and shows the sign-in dialog instead.
                authenticationStorage.SaveAuthenticatedUserStatus(null);
            }

            // These three run whether or not a status was stored, so tags, the cached token and
            // the feature list do not outlive a sign-out.
            diagnosticsScopeSetter.SetGlobalIdeaDiagnosticsScopeTags(null);
            accessTokenProvider.ClearCachedAccessToken();
            availableFeaturesCacheStorage.StoreAvailableFeatures(null);
        }

        /// <summary>
        /// Obtains new refresh and access tokens for the authenticated user.
        /// If needed, the user sign in dialog window is opened.
        /// The resulting tokens are saved to the authentication storage and returned.
        /// </summary>
        /// <param name="cancellationToken">A token that can be used to notify the asynchronous operation that it should be canceled.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        protected async Task<(RefreshToken RefreshToken, AccessToken AccessToken)> ObtainTokensAsync(CancellationToken cancellationToken)
        {
            ideaLogger.LogDebug("Obtaining new refresh and access tokens...");

            // Both are assigned inside the mutex callback; the loop ends only after it has set
            // both, unless an exception leaves the method.
            RefreshToken? refreshToken = null;
            AccessToken? accessToken = null;

            // Every storage read and write of the sequence happens while the auth mutex is held.
            await crossProcessCommunication
                .WithAuthMutexAsync(async () =>
                {
                    // Each pass rereads storage. A pass that signs in with stored credentials
                    // leaves this true, so the next pass renews with the newly stored refresh
                    // token. If the stored password is rejected instead, it is removed, and the
                    // following pass goes to the dialog.
                    var runRenewTokenAgain = true;
                    while (runRenewTokenAgain)
                    {
                        var signUserInAgain = false;

                        // Check if the user is authenticated with an refresh token
                        var authenticatedUserStatus = authenticationStorage.LoadAuthenticatedUserStatus();

                        // No access token is required here; RenewTokensAsync is given the stored
                        // one, which can be null when storage held an empty value.
                        if (authenticatedUserStatus != null && authenticatedUserStatus.RefreshToken != null)
                        {
                            // User is authenticated, try to refresh the access token
                            try
                            {
                                // Call WebServiceClient.RenewTokensAsync(refreshToken)
                                // which will return a new refresh token and a new access token
                                (refreshToken, accessToken) = await webClient
                                    .RenewTokensAsync(authenticatedUserStatus.RefreshToken, authenticatedUserStatus.AccessToken, cancellationToken)
                                    .ConfigureAwait(false);

                                // Log any mismatch in user data between the old tokens and the new ones
                                if (authenticatedUserStatus.UserInformation.LicenseId != accessToken.LicenseId)
                                {
                                    // A mismatch is only logged; the stored user information is
                                    // kept unchanged below.
                                    ideaLogger.LogDebug(
                                        "Newly created access token contains the license id '{LicenseId}' that does not match the currently authenticated user's license id '{OldLicenseId}'.",
                                        accessToken.LicenseId,
                                        authenticatedUserStatus.UserInformation.LicenseId);
                                }

                                if (authenticatedUserStatus.UserInformation.UserAccountId != accessToken.UserAccountId)
                                {
                                    ideaLogger.LogDebug(
                                        "Newly created access token contains the user account id '{UserAccountId}' that does not match the currently authenticated user's account id '{OldUserAccountId}'.",
                                        accessToken.UserAccountId,
                                        authenticatedUserStatus.UserInformation.UserAccountId);
                                }

                                // Only anonymized token values reach the log.
                                ideaLogger.LogDebug(
                                    "Obtained refresh token '{RefreshToken}' and access token '{AccessToken}' using original refresh token '{OldRefreshToken}'.",
                                    refreshToken.AnonymizedValue,
                                    accessToken.AnonymizedValue,
                                    authenticatedUserStatus.RefreshToken.AnonymizedValue);

                                // The new tokens replace the old ones, while the user information
                                // and single sign-on mode carry over, so the status stays under
                                // the storage target it was loaded from.
                                authenticationStorage.SaveAuthenticatedUserStatus(
                                    new AuthenticatedUserStatus
                                    {
                                        UserInformation = authenticatedUserStatus.UserInformation,
                                        RefreshToken = refreshToken,
                                        AccessToken = accessToken,
                                        SingleSignOnMode = authenticatedUserStatus.SingleSignOnMode
                                    });

                                // Publishes the renewed access token through the base class once
                                // it has been saved.
                                SetDataExchangeValues(authenticatedUserStatus.UserInformation?.Username, accessToken);

                                runRenewTokenAgain = false;
                            }
                            catch (UnauthorizedTokenException)
                            {
                                // Refresh token expired or is otherwise invalid
                                ideaLogger.LogDebug(
                                    "Refresh token '{RefreshToken}' was not accepted by the Auth service, we will need to sign in again.",
                                    authenticatedUserStatus.RefreshToken.AnonymizedValue);

                                // Store the user information for an unauthenticated user
                                // in order to still keep the user name somewhere around
                                authenticationStorage.SaveAuthenticatedUserStatus(
                                    new AuthenticatedUserStatus
                                    {
                                        UserInformation = authenticatedUserStatus.UserInformation,
                                        RefreshToken = null,
                                        AccessToken = null,
                                        SingleSignOnMode = authenticatedUserStatus.SingleSignOnMode
                                    });

                                // Need to sign in again
                                signUserInAgain = true;
                            }
                        }
                        else
                        {
                            ideaLogger.LogDebug("User is not authenticated, new sign in is needed.");

                            // User is not signed in, need to sign in using some provided user credentials
                            signUserInAgain = true;
                        }

                        // Reached when there was no status, no refresh token, or the service
                        // rejected the refresh token.
                        if (signUserInAgain)
                        {
                            // There are two types of user credentials, which may be used to authenticate the user
                            // The first type is sign-in, which is provided by the user using sign-in dialog window
                            // The second type is automatic sign-in, which is based on the credentials
                            // automatically loaded from the user secure store.
                            var loadedCredentials = authenticationStorage.LoadStoredUserCredentials();

                            // Automatic sign-in needs a stored status plus remembered credentials
                            // with a non-empty user name and password, and the remembered user
                            // name must equal the status user name. Otherwise the dialog is shown.
                            if (authenticatedUserStatus != null &&
                                authenticatedUserStatus.UserInformation != null &&
                                loadedCredentials != null &&
                                !string.IsNullOrEmpty(loadedCredentials.Username) &&
                                !string.IsNullOrEmpty(loadedCredentials.Password) &&
                                authenticatedUserStatus.UserInformation.Username == loadedCredentials.Username)
                            {
                                ideaLogger.LogDebug(
                                    "Remembered user's credentials are available in the configuration. Authenticating using stored credentials.");

                                // True for both remember flags stores the same user name and
                                // password again, and CancellationToken.None makes this sign-in
                                // ignore the caller's token.
                                try
                                {
                                    // Call AuthenticationHandlerBase.SignInInternalAsync
                                    // passing the stored credentials
                                    await SignInInternalAsync(
                                            loadedCredentials.Username,
                                            loadedCredentials.Password,
                                            true,
                                            true,
                                            CancellationToken.None)
                                        .ConfigureAwait(false);
                                }
                                catch (UnauthorizedCredentialsException exception)
                                {
                                    // Only the user name is saved back, so the next pass fails the
                                    // non-empty password check and shows the dialog; other
                                    // exception types from the sign-in are not caught here.
                                    ideaLogger.LogDebug(
                                        "Authentication using the stored credentials failed with error '{ExceptionMessage}', removing the stored password.",
                                        exception.Message);

                                    // The stored credentials are not working anymore
                                    // (The user has probably changed his account password).
                                    // Remove the credentials from the configuration.
                                    authenticationStorage.SaveStoredUserCredentials(
                                        new WindowsCredentialManagerUserCredentials { Username = loadedCredentials.Username });
                                }
                            }
                            else
                            {
                                ideaLogger.LogDebug(
                                    "User's credentials are not available in the configuration. Showing the sign in dialog...");

                                // The outcome is read back from storage afterwards, so the sign-in
                                // counts only if the status was saved there.
                                licenseAppRunner.RunLicenseProcess(LicenseRunMode.AuthenticateUser);

                                authenticatedUserStatus = authenticationStorage.LoadAuthenticatedUserStatus();

                                // Both tokens must be present; anything less is treated as a
                                // canceled sign-in.
                                if (authenticatedUserStatus == null ||
                                    authenticatedUserStatus.RefreshToken == null ||
                                    authenticatedUserStatus.AccessToken == null)
                                {
                                    ideaLogger.LogDebug(
                                        "User is still not authenticated after showing the sign in dialog.");

                                    // Tagged with the licensing support center tag.
                                    throw new SignInCanceledException
                                    { SupportCentrumTags = new List<SupportCenterTag> { SupportCenterTags.Licensing } };
                                }
                                else
                                {
                                    // Tokens from the dialog are returned as they are, without a
                                    // renewal pass.
                                    refreshToken = authenticatedUserStatus.RefreshToken;
                                    accessToken = authenticatedUserStatus.AccessToken;
                                    runRenewTokenAgain = false;
                                }
                            }

                            ideaLogger.LogDebug(
                                "User's authentication status fixed.");
                        }
                    }
                },
                reportUnauthorized: true)
                .ConfigureAwait(false);

            return (refreshToken, accessToken);
        }

        /// <summary>
        /// Applies a fresh sign-in: it updates the tags and data-exchange values, saves the status,
        /// then writes or clears the remembered credentials. For example, rememberUserName true
        /// with keepSeatReserved false stores the user name with a null password, which
        /// ObtainTokensAsync cannot use for automatic sign-in.
        /// </summary>
        private void StoreAccessAndRefresToken(
            string userName, 
            string password,
            bool rememberUserName,
            bool keepSeatReserved,
            AuthenticatedUserStatus authenticatedUserStatus)
        {
            // Setup the default idea diagnostic scope values
            diagnosticsScopeSetter.SetGlobalIdeaDiagnosticsScopeTags(authenticatedUserStatus.UserInformation);

            // Publishes the userName argument, not the user name inside the status.
            SetDataExchangeValues(userName, authenticatedUserStatus.AccessToken);

            ideaLogger.LogInformation("User '{UserName}' successfully authenticated.", userName);

            // Save the response tokens to the authenticated user status
            authenticationStorage.SaveAuthenticatedUserStatus(authenticatedUserStatus);

            // Store user credentials if the user requested such a remembering
            var userCredentials = new WindowsCredentialManagerUserCredentials();

            // With rememberUserName false, null is saved, which clears any previously remembered
            // credentials.
            if (!rememberUserName)
            {
                ideaLogger.LogDebug("Remember user name is not active, skipping storing of the credentials.");

                userCredentials = null;
            }
            else
            {
                ideaLogger.LogDebug(
                    "Remember user name and password is active, storing the credentials to the Windows Credential storage.");

                userCredentials.Username = userName;
                // The password is kept only when keepSeatReserved is true; otherwise only the user
                // name is remembered.
                userCredentials.Password = keepSeatReserved ? password : null;
            }

            authenticationStorage.SaveStoredUserCredentials(userCredentials);
        }

        #endregion Protected methods
    }
}
