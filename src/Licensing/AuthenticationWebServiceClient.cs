/*
 * Obtains refresh and access token pairs from an OpenID Connect server whose address is the
 * injected HttpClient's base address, in three ways: a password grant, an interactive browser
 * login through OidcClient, and a refresh-token grant. The password and refresh paths first fetch
 * the discovery document to find the token endpoint. They then post their request and pass the
 * response to HandleProtocolErrorAsync, which turns failures into exceptions through
 * ThrowProtocolError. The HttpClient and its base address are the only instance state, and both
 * are fixed at construction. Sign-out makes no network call.
 */
namespace Licensing
{
    using System;
    using System.Collections.Generic;
    using System.IdentityModel.Tokens.Jwt;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web;
    using PrideZa.Common.Exceptions;
    using PrideZa.Diagnostics;
    using PrideZa.License;
    using PrideZa.License.Auth;
    using PrideZa.License.Exceptions;
    using PrideZa.SupportCenterConnector;
    using PrideZa.SupportCenterConnector.Exceptions;
    using IdentityModel.Client;
    using IdentityModel.OidcClient;

    internal class AuthenticationWebServiceClient : IAuthenticationWebServiceClient
    {      
        private static readonly IIdeaLogger Logger = LoggerProvider.CreateLogger(MethodInfo.GetCurrentMethod().DeclaringType, LoggerCreationOptions.CreatePerServiceLogger);

        #region private fields

        private const string ClientId = "<client-id>";

        private const string ClientSecret = "<client-secret>";

        private const string ClientScopes = "<client-scopes>";

        private const string SsoScopes = "<sso-scopes>";

        /// <summary>
        /// Must have BaseAddress set, because the constructor reads it at once and a null
        /// BaseAddress makes ToString throw NullReferenceException.
        /// </summary>
        private readonly HttpClient httpClient;

        /// <summary>
        /// Base address of the authentication server.
        /// </summary>
        private readonly string serverAddress;

        #endregion

        #region ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationWebServiceClient"/> class.
        /// </summary>
        /// <param name="httpClient"></param>
        public AuthenticationWebServiceClient(HttpClient httpClient)
        {
            this.httpClient = httpClient;
            this.serverAddress = httpClient.BaseAddress.ToString();
        }

        #endregion

        #region public methods

        public async Task<(RefreshToken RefreshToken, AccessToken AccessToken)> SignInAsync(string username, string password, CancellationToken cancellationToken)
        {
            Logger.Info("SignInAsync, user: {0}", username);
            // The discovery document is fetched on every call and not cached, so each sign-in
            // costs two round trips.
            var disco = await GetDiscoveryDocumentAsync(cancellationToken).ConfigureAwait(false);

            var passwordTokenRequest = new PasswordTokenRequest();

            passwordTokenRequest.Address = disco.TokenEndpoint;
            passwordTokenRequest.ClientId = ClientId;
            passwordTokenRequest.Scope = ClientScopes;
            passwordTokenRequest.ClientSecret = ClientSecret;
            passwordTokenRequest.UserName = username;
            passwordTokenRequest.Password = password;
            // Computed once and reused by both log lines below.
            var msgDetailSignIn = passwordTokenRequest.GetRequestDetail();
            Logger.Info("Calling token endpoint with request. address: {0}, detail: {1}", passwordTokenRequest.Address, msgDetailSignIn);
            var tokenResponse = await httpClient.RequestPasswordTokenAsync(passwordTokenRequest, cancellationToken).ConfigureAwait(false);

            // Throws on any failure, so the token casts below run only for a successful response.
            await HandleProtocolErrorAsync("SignInAsync", passwordTokenRequest, tokenResponse).ConfigureAwait(false);

            var refreshToken = (RefreshToken)tokenResponse.RefreshToken;
            var accessToken = (AccessToken)tokenResponse.AccessToken;

            Logger.Info("signInAsync, address: {0}, detail: {1}",
                passwordTokenRequest.Address,
                msgDetailSignIn);
            return (refreshToken, accessToken);
        }

        public async Task<(RefreshToken RefreshToken, AccessToken AccessToken)> SignInSsoInternalAsync(OidcClientName oidcClientName, CancellationToken cancellationToken)
        {
            var browser = new SystemBrowser(this.httpClient.BaseAddress.ToString(), null);

            string redirectUri = string.Format($"http://127.0.0.1:{browser.Port}");

            var options = new OidcClientOptions();
            options.Authority = this.httpClient.BaseAddress.ToString();
            // The client id comes from the OidcClientName value, not from the ClientId constant
            // used by the password grant.
            options.ClientId = oidcClientName.ToString();
            options.RedirectUri = redirectUri;
            options.Scope = SsoScopes;
            // With LoadProfile off, OidcClient does not call the userinfo endpoint after login.
            options.LoadProfile = false;
            options.Browser = browser;
            options.IdentityTokenValidator = new JwtHandlerIdentityTokenValidator();

            var authenticator = new OidcClient(options);

            // The caller's token is not passed on, so this sign-in cannot be cancelled. A failed
            // login throws with the error reported in the result.
            var result = await authenticator.LoginAsync(new LoginRequest(), default(CancellationToken));

            // This path bypasses HandleProtocolErrorAsync, so the error result must be checked
            // here.
            if (result.IsError)
            {
                throw new InvalidOperationException(string.Concat("SignInSsoInternalAsync failed: ", result.Error, " ", result.ErrorDescription));
            }

            var refreshToken = (RefreshToken)result.RefreshToken;
            var accessToken = (AccessToken)result.AccessToken;

            return (refreshToken, accessToken);
        }

        /// <summary>
        /// Neither the refresh token nor the cancellation token is used.
        /// </summary>
        public Task SignOutAsync(RefreshToken refreshToken, CancellationToken cancellationToken)
        {
            Logger.Info("SignOutAsync");

            // probably disocnnecting is not needed, we say to the idp server when refreshing tkens it should return error. It will also remove sessions.
            // no http call is necessary
            return Task.CompletedTask;
        }

        public async Task<(RefreshToken RefreshToken, AccessToken AccessToken)> RenewTokensAsync(
            RefreshToken refreshToken, AccessToken accessToken, CancellationToken cancellationToken)
        {
            Logger.Debug("RenewTokensAsync");
            var disco = await this.GetDiscoveryDocumentAsync(cancellationToken).ConfigureAwait(false);

            // ReadJwtToken only parses the token and does not check its signature. The access
            // token must be a JWT, or this throws.
            var jwt = new JwtSecurityTokenHandler().ReadJwtToken(accessToken.Value);

            // A token lacking a scope or client_id claim makes the payload indexer throw
            // KeyNotFoundException.
            var scopeClaim = jwt.Payload["scope"];
            // A single scope string is used as is. Several scope values are joined with spaces, so
            // values openid and api give "openid api". The renewal therefore asks for the same
            // scopes as the current token.
            var scope = scopeClaim is string ? (string)scopeClaim : string.Join(" ", jwt.Claims.Where(c => c.Type == "scope").Select(c => c.Value));
            var clientId = jwt.Payload["client_id"].ToString();
            var refreshTokenRequest = new RefreshTokenRequest();

            refreshTokenRequest.Address = disco.TokenEndpoint;
            // The client id is taken from the token, while the secret below is always the
            // ClientSecret constant.
            refreshTokenRequest.ClientId = clientId;
            refreshTokenRequest.Scope = scope;
            refreshTokenRequest.ClientSecret = ClientSecret;
            refreshTokenRequest.RefreshToken = refreshToken.Value;

            var msgDetailRenew = refreshTokenRequest.GetRequestDetail();

            Logger.Info("Renew, refreshTokenRequest.Address: {0}, detail: {1}", refreshTokenRequest.Address, msgDetailRenew);
            var tokenResponse = await httpClient.RequestRefreshTokenAsync(refreshTokenRequest, cancellationToken).ConfigureAwait(false);

            await HandleProtocolErrorAsync("RenewTokensAsync", refreshTokenRequest, tokenResponse).ConfigureAwait(false);

            var newRefreshToken = (RefreshToken)tokenResponse.RefreshToken;
            var newAccessToken = (AccessToken)tokenResponse.AccessToken;

            Logger.Info("renewTokensAsync, address: {0}, detail: {1}", refreshTokenRequest.Address, msgDetailRenew);

            return (newRefreshToken, newAccessToken);
        }

        #endregion

        private async Task<DiscoveryDocumentResponse> GetDiscoveryDocumentAsync(CancellationToken cancellationToken)
        {
            Logger.Info("GetDiscoveryDocumentAsync {0}", this.serverAddress);

            var request = new DiscoveryDocumentRequest();

            var policy = new DiscoveryPolicy();
            // Endpoint validation is off, so endpoints listed in the document are accepted even
            // when they do not sit under the authority's address. Issuer-name checking keeps its
            // default.
            policy.ValidateEndpoints = false;
            request.Policy = policy;
            // No Address is set on the request, so IdentityModel sends it to the HttpClient's base
            // address.
            var response = await httpClient.GetDiscoveryDocumentAsync(request, cancellationToken).ConfigureAwait(false);

            // Passing a null request makes ThrowProtocolError report serverAddress with an empty
            // URI and detail.
            await HandleProtocolErrorAsync(string.Concat("GetDiscoveryDocumentAsync (", this.serverAddress, ")"), null, response).ConfigureAwait(false);

            return response;
        }

        /// <summary>
        /// Checks the response of a protocol request and throws the matching exception when it failed.
        /// </summary>
        /// <param name="operation">Name of the operation used in log messages</param>
        /// <param name="request">Sent request, null if not available</param>
        /// <param name="response">Received response</param>
        private async Task HandleProtocolErrorAsync(string operation, ProtocolRequest request, ProtocolResponse response)
        {
            // Both checks run inside ServiceAvailabilityGuard.RunGuardedAsync, so any exception
            // they raise passes through that guard.
            await ServiceAvailabilityGuard.RunGuardedAsync(async () =>
            {
                if (response.IsError)
                {
                    // For an error response, ThrowProtocolError is handed over as a callback
                    // together with the raw HttpResponse. Whenever that callback runs, it throws.
                    await HttpResponseErrorHandler.HandleErrorAsync(() => ThrowProtocolError(operation, request, response), response.HttpResponse).ConfigureAwait(false);
                }

                // Runs for successful responses as well, not only after an error.
                await HttpResponseErrorHandler.EnsureResponseAsync(response.HttpResponse).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Every branch ends in a throw, so this never completes normally. The Task return type
        /// only fits the callback shape that HandleErrorAsync expects.
        /// </summary>
        private Task ThrowProtocolError(string operation, ProtocolRequest request, ProtocolResponse response)
        {
            string requestUri = request != null ? request.RequestUri.ToString() : string.Empty;
            string requestAddress = request != null ? request.Address : this.serverAddress;
            string requestDetail = request != null ? request.GetConnectionDetail() : string.Empty;
            string error = response.Error;
            string errorType = response.ErrorType.ToString();
            // Only token responses carry an error description. Discovery failures report it as
            // empty.
            string errorDescription = response is TokenResponse tokenResponse ? tokenResponse.ErrorDescription : string.Empty;

            // A response carrying an Exception is treated as a connection failure, reported
            // without any HTTP status.
            if (response.Exception != null)
            {
                // The exact type is compared, so subclasses of InvalidProxyConfigurationException
                // fall through to the connection-failure path. A matching exception is rethrown
                // unwrapped.
                if (response.Exception.GetType() == typeof(InvalidProxyConfigurationException))
                {
                    Logger.Error("Proxy", response.Exception);
                    throw response.Exception;
                }

                Logger.Error(operation + " failed. requestUri: {0}, address: {1}, detail: {2}, error: {3}", response.Exception, requestUri, requestAddress, requestDetail, error);

                var connectionException = new ServiceNotAvailableException(
                    Resources.INTERNAL_ERROR_MESSAGE_TEMPLATE,
                    string.Format(
                        Resources.ErrorConnectionFailETChallangeInfo + requestAddress,
                        operation, requestUri, requestAddress, requestDetail, error, response.Exception));
                // The tags mark the failure as a license sign-in network error for the
                // support-center exceptions.
                connectionException.Tags = new List<SupportCenterTag>();
                connectionException.Tags.Add(SupportCenterTags.LicenseSignIn);
                connectionException.Tags.Add(SupportCenterTags.NetError);

                throw connectionException;
            }

            Logger.Info(operation + " failed. requestUri: {0}, address: {1}, detail: {2}, statusCode: {3} ({4}), error: {5}, errorType: {6}, errorDescription: {7}",
                requestUri,
                requestAddress,
                requestDetail,
                (int)response.HttpStatusCode,
                response.HttpStatusCode,
                error,
                errorType,
                errorDescription);

            // Built for every HTTP failure. The Data entries carry the protocol error fields to
            // callers, and the exception is either thrown itself or wrapped below.
            var httpException = new HttpException((int)response.HttpStatusCode, response.Raw);
            httpException.Data.Add("Error", error);
            httpException.Data.Add("ErrorType", errorType);
            httpException.Data.Add("ErrorDescription", errorDescription);

            // A 400 with invalid_grant and the description invalid_credentials means the username
            // or password was rejected, so it becomes UnauthorizedCredentialsException.
            if (response.HttpStatusCode == HttpStatusCode.BadRequest)
            {
                if (string.Equals(response.Error, "invalid_grant"))
                {
                    if (string.Equals(errorDescription, "invalid_credentials"))
                    {
                        Logger.Debug("Status : Error, ErrorMessage : invalid_credentials");
                        var ex = new UnauthorizedCredentialsException(httpException);
                        List<SupportCenterTag> listTags = new List<SupportCenterTag>();
                        listTags.Add(SupportCenterTags.LicenseSignIn);
                        listTags.Add(SupportCenterTags.InvalidToken);
                        ex.Tags = listTags;
                        throw ex;
                    }
                }
            }

            // This check must follow the credentials check. Otherwise every invalid_grant,
            // including rejected credentials, would become BadLicense.
            if (response.HttpStatusCode == HttpStatusCode.BadRequest)
            {
                if (string.Equals(response.Error, "invalid_grant"))
                {
                    Logger.Debug("Status : Error, ErrorMessage : invalid_grant");
                    throw new BadLicense(httpException);
                }
            }

            // Any other status or error code surfaces as the plain HttpException carrying the
            // status and raw body.
            throw httpException;
        }
    }
}
