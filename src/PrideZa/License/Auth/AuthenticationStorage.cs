/*
 * Keeps the authenticated user status and the remembered sign-in credentials in the Windows
 * credential manager through IWindowsCredentialManager. The status is written as a credential
 * whose user name is the account user name and whose password is a JSON document with the account
 * id, license id and both tokens. It lives under either the v2 target or the single sign-on
 * target, and saving to one clears the other. Loading tries v2, migrates v1 data when only v1
 * exists, then falls back to the single sign-on target; remembered credentials are migrated from
 * v1 to v2 in the same way.
 */
using System;
using PrideZa.Common.Tools;
using PrideZa.Diagnostics;
using System.Text.Json;

namespace PrideZa.License.Auth
{
    internal class AuthenticationStorage : IAuthenticationStorage
    {
        #region Private members

        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.auth.storage");

        /// <summary>
        /// Only cleared during the v1 status migration; nothing in this class reads it.
        /// </summary>
        private static readonly string RefreshTokenTarget = "PrideZa/v1/RefreshToken";
        private static readonly string AuthenticatedUserStatusTargetV1 = "PrideZa/v1/AuthenticatedUser";
        /// <summary>
        /// Password sign-in status is accessed through the Halved credential calls and single
        /// sign-on status through the Thirded ones.
        /// </summary>
        private static readonly string AuthenticatedUserStatusTargetV2 = "PrideZa/v2/AuthenticatedUser";
        private static readonly string SingleSignOnUserStatusTargetV1 = "PrideZa/v1/SingleSignOn";
        private static readonly string RememberedUserCredentialsTargetV1 = "PrideZa/v1/RememberedUserCredentials";
        private static readonly string RememberedUserCredentialsTargetV2 = "PrideZa/v2/RememberedUserCredentials";

        /// <summary>
        /// JSON shape stored in the credential password; a missing token is written as an empty
        /// string.
        /// </summary>
        private class SerializedAuthUserData
        {
            /// <summary>
            /// Holds the UserAccountId. The property name is part of the stored JSON, so renaming
            /// it would stop existing data from loading its account id.
            /// </summary>
            public string UserNalpId { get; set; }

            public string LicenseId { get; set; }

            public string RefreshToken { get; set; }
            
            public string AccessToken { get; set; }
        }

        private IWindowsCredentialManager windowsCredentialManager;

        #endregion Private members

        #region Construction

        public AuthenticationStorage(IWindowsCredentialManager windowsCredentialManager)
        {
            this.windowsCredentialManager = windowsCredentialManager;
        }

        #endregion Construction

        /// <summary>
        /// Loads the authenticated user status from the secure storage.
        /// </summary>
        /// <returns>The stored authenticated user statusor null of the storage doesn't contain such data.</returns>
        public AuthenticatedUserStatus? LoadAuthenticatedUserStatus()
        {
            // Set only when the status comes from the single sign-on target. It is returned as
            // SingleSignOnMode, so a later save writes back to that same target.
            bool isSingleSignOn = false;
            try
            {
                WindowsCredentialManagerUserCredentials? loadedUserStatus = windowsCredentialManager.LoadHalvedCredential(AuthenticatedUserStatusTargetV2);

                if (loadedUserStatus == null)
                {
                    // The v1 status is copied to v2, then the v1 status and the old refresh token
                    // target are cleared. Later loads therefore find v2, and the migration does
                    // not repeat.
                    loadedUserStatus = windowsCredentialManager.LoadHalvedCredential(AuthenticatedUserStatusTargetV1);

                    if (loadedUserStatus != null)
                    {
                        ideaLogger.LogInformation("Migrating authenticated user status data V1 to V2...");
                        windowsCredentialManager.SaveHalvedCredential(AuthenticatedUserStatusTargetV2, "PrideZa Storage", loadedUserStatus);
                        windowsCredentialManager.SaveHalvedCredential(AuthenticatedUserStatusTargetV1, "PrideZa Storage", null);
                        windowsCredentialManager.SaveCredential(RefreshTokenTarget, "PrideZa Storage", null);
                    }
                }

                // The single sign-on target is tried only when neither password target had data,
                // so a stored v2 or v1 status takes precedence.
                if (loadedUserStatus == null)
                {
                    isSingleSignOn = true;
                    ideaLogger.LogInformation("Trying to find auth token from single sign on");
                    loadedUserStatus = windowsCredentialManager.LoadThirdedCredential(SingleSignOnUserStatusTargetV1);
                }

                if (loadedUserStatus != null)
                {
                    // A malformed or missing JSON document throws, and the catch below turns that
                    // into an unauthenticated result.
                    var serialized = JsonSerializer.Deserialize<SerializedAuthUserData>(loadedUserStatus.Password);

                    var userInformation = new AuthenticatedUserInformation
                    {
                        Username = loadedUserStatus.Username,
                        UserAccountId = serialized.UserNalpId,
                        LicenseId = serialized.LicenseId
                    };

                    RefreshToken? refreshToken = null;
                    string? refreshTokenAnonymousValue = null;

                    // An empty or missing token string becomes a null token, mirroring
                    // SaveAuthenticatedUserStatus, which writes string.Empty for a null token.
                    if (!string.IsNullOrEmpty(serialized.RefreshToken))
                    {
                        refreshToken = new RefreshToken(serialized.RefreshToken);
                        refreshTokenAnonymousValue = $"'{refreshToken.AnonymizedValue}'";
                    }
                    else
                    {
                        refreshTokenAnonymousValue = "none";
                    }

                    AccessToken? accessToken = null;
                    string? accessTokenAnonymousValue = null;

                    if (!string.IsNullOrEmpty(serialized.AccessToken))
                    {
                        accessToken = new AccessToken(serialized.AccessToken);
                        accessTokenAnonymousValue = $"'{accessToken.AnonymizedValue}'";
                    }
                    else
                    {
                        accessTokenAnonymousValue = "none";
                    }

                    ideaLogger.LogDebug(
                        $"Loaded authenticated user status: user name = '{userInformation.Username}', user account id = '{userInformation.UserAccountId}', license id = '{userInformation.LicenseId}', refresh token = {refreshTokenAnonymousValue}, access token = {accessTokenAnonymousValue}.");

                    return new AuthenticatedUserStatus
                    {
                        UserInformation = userInformation,
                        RefreshToken = refreshToken,
                        AccessToken = accessToken,
                        SingleSignOnMode = isSingleSignOn
                    };
                }
                else
                {
                    ideaLogger.LogDebug("The secure storage does not contain the stored authenticated user status data.");
                    return null;
                }
            }
            catch (Exception exception)
            {
                // Any failure, including failures in the migration writes, is reported as no
                // stored status rather than propagated.
                ideaLogger.LogDebug(
                    "Loading of the authenticated user data failed with error '{ExceptionMessage}', considering the user to be unauthenticated.",
                    exception.Message);

                return null;
            }
        }

        /// <summary>
        /// Saves the authenticated user status to the secure storage. In the case of single sign on it is stored under the single sign on target,
        /// otherwise under the authenticated user target; the other target is cleared.
        /// </summary>
        /// <param name="authenticatedUserStatus">The authenticated user status to store.</param>
        public void SaveAuthenticatedUserStatus(AuthenticatedUserStatus? authenticatedUserStatus)
        {
            WindowsCredentialManagerUserCredentials? userCredentials = null;

            if (authenticatedUserStatus != null)
            {
                // Save the authenticated user status

                var refreshTokenValue = string.Empty;
                string? refreshTokenAnonymousValue = null;

                if (authenticatedUserStatus.RefreshToken != null)
                {
                    refreshTokenValue = authenticatedUserStatus.RefreshToken.PlainTextValue;
                    refreshTokenAnonymousValue = $"'{authenticatedUserStatus.RefreshToken.AnonymizedValue}'";
                }
                else
                {
                    refreshTokenAnonymousValue = "none";
                }

                var accessTokenValue = string.Empty;
                string? accessTokenAnonymousValue = null;

                if (authenticatedUserStatus.AccessToken != null)
                {
                    accessTokenValue = authenticatedUserStatus.AccessToken.PlainTextValue;
                    accessTokenAnonymousValue = $"'{authenticatedUserStatus.AccessToken.AnonymizedValue}'";
                }
                else
                {
                    accessTokenAnonymousValue = "none";
                }

                ideaLogger.LogDebug(
                    $"Storing authenticated user status: user name = '{authenticatedUserStatus.UserInformation.Username}', user account id = '{authenticatedUserStatus.UserInformation.UserAccountId}', license id = '{authenticatedUserStatus.UserInformation.LicenseId}', refresh token = {refreshTokenAnonymousValue}, access token = {accessTokenAnonymousValue}.");

                // UserAccountId is stored as UserNalpId, which LoadAuthenticatedUserStatus maps
                // back.
                var serilaized = new SerializedAuthUserData
                {
                    UserNalpId = authenticatedUserStatus.UserInformation.UserAccountId,
                    LicenseId = authenticatedUserStatus.UserInformation.LicenseId,
                    RefreshToken = refreshTokenValue,
                    AccessToken = accessTokenValue
                };

                // The account user name becomes the credential user name and the JSON becomes its
                // password, matching what the load side reads.
                userCredentials = new WindowsCredentialManagerUserCredentials
                {
                    Username = authenticatedUserStatus.UserInformation.Username,
                    Password = JsonSerializer.Serialize(serilaized)
                };
            }
            else
            {
                // A null status clears both the single sign-on and v2 targets, since
                // userCredentials is still null here.
                ideaLogger.LogDebug("Storing the unauthenticated user status.");
                windowsCredentialManager.SaveThirdedCredential(SingleSignOnUserStatusTargetV1, "PrideZa Storage", userCredentials);
                windowsCredentialManager.SaveHalvedCredential(AuthenticatedUserStatusTargetV2, "PrideZa Storage", userCredentials);
                return;
            }

            // SingleSignOnMode from a loaded status flows back here through ObtainTokensAsync, so
            // token renewals stay under the target they were read from.
            if(authenticatedUserStatus.SingleSignOnMode)
            {
                windowsCredentialManager.SaveThirdedCredential(SingleSignOnUserStatusTargetV1, "PrideZa Storage", userCredentials);
                windowsCredentialManager.SaveHalvedCredential(AuthenticatedUserStatusTargetV2, "PrideZa Storage", null);

            }
            else
            {
                windowsCredentialManager.SaveHalvedCredential(AuthenticatedUserStatusTargetV2, "PrideZa Storage", userCredentials);
                windowsCredentialManager.SaveThirdedCredential(SingleSignOnUserStatusTargetV1, "PrideZa Storage", null);
            }
        }

        /// <summary>
        /// Loads the user credentials, which the user specified to be remembered in a previous authentication.
        /// The user credentials are kept in the Windows credential manager.
        /// </summary>
        /// <returns>The stored user credentials or null of the storage doesn't contain such data.</returns>
        public WindowsCredentialManagerUserCredentials? LoadStoredUserCredentials()
        {
            // Get the stored user's credentials from the Windows credential manager
            var userCredentials = windowsCredentialManager.LoadCredential(RememberedUserCredentialsTargetV2);

            // v1 remembered credentials are moved to v2 and v1 is cleared; the caller receives the
            // credentials either way.
            if (userCredentials == null)
            {
                userCredentials = windowsCredentialManager.LoadCredential(RememberedUserCredentialsTargetV1);

                if (userCredentials != null)
                {
                    ideaLogger.LogInformation("Migrating remembered user status data V1 to V2...");

                    windowsCredentialManager.SaveCredential(RememberedUserCredentialsTargetV2, "PrideZa Storage", userCredentials);
                    windowsCredentialManager.SaveCredential(RememberedUserCredentialsTargetV1, "PrideZa Storage", null);
                }
            }

            return userCredentials;
        }
        
        /// <summary>
        /// Saves the user credentials, which the user requested to be remembered.
        /// The credentials are kept in the Windows credential manager.
        /// </summary>
        /// <param name="storedUserCredentials">The credentials to store, or null to remove them.</param>
        public void SaveStoredUserCredentials(
            WindowsCredentialManagerUserCredentials? storedUserCredentials)
        {
            // Writes only the v2 target; null clears it. ObtainTokensAsync saves a user name
            // without a password here to keep the name while stopping automatic sign-in.
            windowsCredentialManager.SaveCredential(RememberedUserCredentialsTargetV2, "PrideZa Storage", storedUserCredentials);
        }
    }
}
