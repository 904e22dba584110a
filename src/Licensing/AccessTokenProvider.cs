/*
 * Supplies access tokens for licensing calls and keeps one in memory so repeated requests reuse
 * it. When nothing is cached, it first takes the token from the stored authenticated-user status
 * and runs a full authentication from the base class only when storage has none. Regenerating
 * replaces the cached token with the one returned by the base class's refresh, and clearing
 * empties the cache so the next request goes back to storage.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.License.Auth;
using PrideZa.License.Tools;
using PrideZa.Diagnostics;

namespace Licensing
{
    internal class AccessTokenProvider :
        AuthenticationService,
        IAccessTokenProvider
    {
        private readonly IAuthenticationStorage authenticationStorage;
        /// <summary>
        /// Null until the first lookup, after a clear, or when authentication returns null. All
        /// three public methods read or write it.
        /// </summary>
        private AccessToken cachedAccessToken;

        public AccessTokenProvider(
            IAuthenticationWebServiceClient authenticationWebServiceClient,
            IConfigurationStorage configurationStorage,
            IAuthenticationStorage authenticationStorage,
            ICrossProcessCommunication crossProcessCommunication,
            IDiagnosticsScopeSetter diagnosticsScopeSetter,
            ILicenseAppRunner licenseAppRunner,
            IDE ide)
            : base(authenticationWebServiceClient, configurationStorage, authenticationStorage, crossProcessCommunication, diagnosticsScopeSetter, licenseAppRunner, ide)
        {
            Logger.LogDebug("Using AccessTokenProvider");
            this.authenticationStorage = authenticationStorage;
        }

        private static readonly IIdeaLogger Logger = PrideZa.Diagnostics.LoggerFactory.GetLogger(typeof(AccessTokenProvider), LoggerCreationOptions.UseDefaultConfiguration);

        public async Task<AccessToken> GetAccessTokenAsync(CancellationToken cancellationToken)
        {
            // A non-null cached token is returned as it is, without checking storage again.
            if (cachedAccessToken is null)
            {
                Logger.LogDebug("GetAccessTokenAsync: block ");
                var authenticatedUserStatus = authenticationStorage.GetAuthenticatedUserStatus();
                // A missing status and a status without a token both lead to a new authentication.
                if (authenticatedUserStatus?.AccessToken is not null)
                {
                    Logger.LogDebug("GetAccessTokenAsync: regeneration {accessToken}", authenticatedUserStatus.AccessToken.ToString());
                    cachedAccessToken = authenticatedUserStatus?.AccessToken;
                }
                else
                {
                    Logger.LogDebug("GetAccessTokenAsync: newAuth");
                    cachedAccessToken = await AuthenticateAsync(cancellationToken).ConfigureAwait(false);
                }
            }
            Logger.LogDebug("GetAccessTokenAsync: return {accessToken}", cachedAccessToken?.ToString());
            return cachedAccessToken;
        }

        public async Task<AccessToken> RegenerateAccessTokenAsync(CancellationToken cancellationToken)
        {
            Logger.LogDebug(nameof(RegenerateAccessTokenAsync));
            // Only the second element of the refresh result is kept, and the first is discarded.
            var (_, accessToken) = await RefreshTokensAsync(cancellationToken).ConfigureAwait(false);

            cachedAccessToken = accessToken;
            Logger.LogDebug("RegenerateAccessTokenAsync: {accessToken}", cachedAccessToken.ToString());
            return cachedAccessToken;
        }

        public void ClearCachedAccessToken()
        {
            Logger.LogDebug(nameof(ClearCachedAccessToken));
            // The next GetAccessTokenAsync call reads storage again before it falls back to
            // authentication.
            cachedAccessToken = null;
        }

    }
}
