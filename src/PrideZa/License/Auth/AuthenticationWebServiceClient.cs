/*
 * Gets tokens from an OpenID Connect token service through IdentityModel's HttpClient extensions.
 * Password sign-in and token renewal first fetch the discovery document from the client's base
 * address to learn the token endpoint. They then send a password or refresh-token grant tagged
 * with a fresh correlation id. Every discovery and token response goes through EnsureHttpSuccess,
 * which turns failures into typed exceptions carrying request details. Renewal takes the request's
 * scope and client id from the payload of the current access token. SSO sign-in runs an
 * interactive OIDC login in a system browser that redirects back to a loopback address.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using PrideZa.Common;
using PrideZa.Common.Exceptions;
using PrideZa.Common.HttpCorrelationId;
using PrideZa.Diagnostics;
using PrideZa.License.Exceptions;
using PrideZa.License.Tools;
using PrideZa.SupportCenterConnector;

using IdentityModel.Client;

namespace PrideZa.License.Auth
{
	internal class AuthenticationWebServiceClient : IAuthenticationWebServiceClient
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.auth.webcli");

		private readonly HttpClient client;

		/// <summary>
		/// Base address as text, used as the discovery target and as the reported URL in errors
		/// when there is no request object.
		/// </summary>
		private readonly string url;

		public AuthenticationWebServiceClient(HttpClient client)
		{
			this.client = client;
			// BaseAddress must be set before construction, or this line throws a
			// NullReferenceException.
			this.url = client.BaseAddress.ToString();
		}

		/// <summary>
		/// Returns normally only when the response has no protocol error and its HTTP status passes
		/// the success check; otherwise it throws. The request may be null, as it is for discovery.
		/// </summary>
		private async Task EnsureHttpSuccess(string contextMessage, ProtocolRequest request, ProtocolResponse response)
		{
			await CustomErrorMessageHandler.ConvertCustomExceptionAsync(async () =>
			{
				if (response.IsError)
				{
					await CorrelationIdExtensions.EnrichThrownExceptionWithCorrelationId(() =>
					{
						// A null request yields an empty method and correlation id, and the base
						// url stands in for the request URL.
						string requestMethod = request != null ? request.Method.ToString() : "";
						string requestUrl = request != null ? request.Address : url;
						string correlationId = request != null ? request.GetCorrelationId() : "";
						string protocolError = response.Error;
						string protocolErrorType = response.ErrorType.ToString();
						// Only token responses carry an error description; a discovery response
						// gets an empty string.
						string protocolErrorDescription = response is TokenResponse tokenResponse ? tokenResponse.ErrorDescription : "";
						// Transport failures, where response.Exception is set, are handled first
						// and never reach the status-code checks below.
						if (response.Exception != null)
						{
							// The check is an exact type match, so only
							// InvalidProxyConfigurationException itself, not a subclass, is
							// rethrown unchanged instead of being wrapped as a connection failure.
							if (response.Exception.GetType() == typeof(InvalidProxyConfigurationException))
							{
								ideaLogger.LogDebug("IP address was not in correct format", response.Exception);
								throw response.Exception;
							}

							ideaLogger.LogDebug($"{contextMessage} by {{RequestMethod}} request to '{{RequestUri}}' with correlation id '{{CorrelationId}}' failed with HTTP exception and additional error message '{{Error}}'", response.Exception, requestMethod, requestUrl, correlationId, protocolError);

							string message = PrideZa.Translation.Resources.UnableToConnectToLicenseServerError;
							string messageDetail = string.Format(PrideZa.Translation.Resources.LicenseErrorConnectionToUrlFailed, requestUrl);
							var identityModelClientException = new IdentityModelClientException(messageDetail, contextMessage, requestMethod, requestUrl, correlationId, protocolError, response.Exception);
							// Any other transport exception surfaces as a service-unavailable
							// error, with the request details kept in the inner exception.
							throw new ServiceNotAvailableException(message, identityModelClientException)
							{
								SupportCentrumTags = new List<SupportCenterTag>()
								{
									SupportCenterTags.Licensing,
									SupportCenterTags.LicenseConnection
								}
							};
						}

						ideaLogger.LogDebug($"{contextMessage} by {{RequestMethod}} request to '{{RequestUri}}' with correlation id '{{CorrelationId}}' failed with HTTP status {{StatusCode}} ({{StatusMessage}}), error '{{Error}}', error type = '{{ErrorType}}' and description '{{ErrorDescription}}'.", requestMethod, requestUrl, correlationId, (int)response.HttpStatusCode, response.HttpStatusCode, protocolError, protocolErrorType, protocolErrorDescription);

						// The protocol error fields go into Data so they stay available to
						// whatever catches one of the exceptions thrown below.
						var exception = new Exception(response.HttpErrorReason);
						exception.Data["Identity protocol error"] = protocolError;
						exception.Data["Identity protocol error type"] = protocolErrorType;
						exception.Data["Identity protocol error description"] = protocolErrorDescription;
						// This check must come before the general invalid_grant check. For
						// example, 400 with invalid_grant and "Invalid credentials" means bad user
						// credentials, while any other 400 invalid_grant means a rejected refresh
						// token.
						if (response.HttpStatusCode == HttpStatusCode.BadRequest && response.Error == "invalid_grant" && protocolErrorDescription == "Invalid credentials")
						{
							ideaLogger.LogDebug("Invalid user credentials");
							throw new UnauthorizedCredentialsException(exception) { SupportCentrumTags = new List<SupportCenterTag>() { SupportCenterTags.Licensing, SupportCenterTags.LicenseCredentials } };
						}

						if (response.HttpStatusCode == HttpStatusCode.BadRequest && response.Error == "invalid_grant")
						{
							ideaLogger.LogDebug("Refresh token was rejected by the Idea Auth service.");
							throw new UnauthorizedTokenException(exception);
						}

						// Any other error, for example a 500 response, throws the plain exception,
						// whose message is the HTTP reason.
						throw exception;
					}, response.HttpResponse).ConfigureAwait(false);
				}

				// Reached only when IsError is false; the HTTP status is still checked here and
				// can throw.
				await response.HttpResponse.EnsureSuccessStatusCodeEnrichedWithCorrelationId().ConfigureAwait(false);
			}).ConfigureAwait(false);
		}

		private async Task<DiscoveryDocumentResponse> DiscoverAuthService(CancellationToken cancellationToken)
		{
			ideaLogger.LogDebug("Discovering IDEA Auth service API at '{Url}'.", url);

			// Issuer name validation is off, so a discovery document whose issuer differs from the
			// base url is still accepted.
			var request = new DiscoveryDocumentRequest
			{
				Policy = new DiscoveryPolicy
				{
					ValidateIssuerName = false
				}
			};
			DiscoveryDocumentResponse response = await client.GetDiscoveryDocumentAsync(request, cancellationToken).ConfigureAwait(false);

			// There is no request object for discovery, so null is passed and the base url is
			// reported in errors.
			await EnsureHttpSuccess($"Discovering IDEA Auth service API at '{url}'", null, response).ConfigureAwait(false);

			return response;
		}

		/// <summary>
		/// Uses the password grant with client id "desktop"; the offline_access scope asks for a
		/// refresh token alongside the access token.
		/// </summary>
		public async Task<(RefreshToken RefreshToken, AccessToken AccessToken)> SignInAsync(string username, string password, CancellationToken cancellationToken)
		{
			ideaLogger.LogDebug("Signing in user '{UserName}'...", username);

			var discoveryResponse = await DiscoverAuthService(cancellationToken).ConfigureAwait(false);

			var request = new PasswordTokenRequest
			{
				Address = discoveryResponse.TokenEndpoint,
				ClientId = "desktop",
				Scope = "offline_access",
				GrantType = "password",
				UserName = username,
				Password = password
			};

			// The returned id is logged before the call and again on success, so these log lines
			// can be matched to this request.
			string correlationId = request.EnrichWithUniqueCorrelationId();

			ideaLogger.LogDebug("Authentication of the user at '{RequestUri}' with correlation id '{CorrelationId}' and user credentials...", request.Address, correlationId);

			TokenResponse response = await client.RequestPasswordTokenAsync(request, cancellationToken).ConfigureAwait(false);

			await EnsureHttpSuccess($"Authentication of the user", request, response).ConfigureAwait(false);

			var refreshToken = new RefreshToken(response.RefreshToken);
			var accessToken = new AccessToken(response.AccessToken);

			ideaLogger.LogDebug("Obtained refresh token '{RefreshToken}' and access token '{AccessToken}' via requets to '{RequestUri}' with correlation id '{CorrelationId}'.", refreshToken.AnonymizedValue, accessToken.AnonymizedValue, request.Address, correlationId);

			return (refreshToken, accessToken);
		}

		public async Task<(RefreshToken RefreshToken, AccessToken AccessToken)> SignInSsoInternalAsync(OidcClientName oidcClientName, CancellationToken cancellationToken)
		{
			var browser = new SystemBrowser(client.BaseAddress.ToString());
			string redirectUri = string.Format($"http://127.0.0.1:{browser.port}");
		
			// Authority is the same base url used for discovery, and the client id is the
			// ToString() text of oidcClientName.
			var clientOptions = new IdentityModel.OidcClient.OidcClientOptions()
			{
				Authority = client.BaseAddress.ToString(),
				ClientId = oidcClientName.ToString(),
				RedirectUri = redirectUri,
				Scope = "openid profile offline_access",
				FilterClaims = false,
				Browser = browser,
				IdentityTokenValidator = new IdentityModel.OidcClient.JwtHandlerIdentityTokenValidator()
			};
			var oidcClient = new IdentityModel.OidcClient.OidcClient(clientOptions);
			var result = await oidcClient.LoginAsync(new IdentityModel.OidcClient.LoginRequest());

			var refreshToken = new RefreshToken(result.RefreshToken);
			var accessToken = new AccessToken(result.AccessToken);
			return (refreshToken, accessToken);
		}

		public Task SignOutAsync(RefreshToken refreshToken, CancellationToken cancellationToken)
		{
			ideaLogger.LogDebug("Signing out user, refresh token = '{RefreshToken}'...", refreshToken.AnonymizedValue);
			return Task.CompletedTask;
		}

		/// <summary>
		/// Sends a refresh grant for the same scope and client the current access token was issued
		/// for, and returns the new pair from the response.
		/// </summary>
		public async Task<(RefreshToken RefreshToken, AccessToken AccessToken)> RenewTokensAsync(RefreshToken refreshToken, AccessToken accessToken, CancellationToken cancellationToken)
		{
			ideaLogger.LogDebug("Renewing refresh and access tokens...");

			var discoveryResponse = await DiscoverAuthService(cancellationToken).ConfigureAwait(false);

			JwtSecurityTokenHandler jwtHandler = new JwtSecurityTokenHandler();
			// ReadJwtToken only parses the token and checks neither signature nor lifetime, so an
			// expired access token still works here.
			JwtSecurityToken jwt = jwtHandler.ReadJwtToken(accessToken.PlainTextValue);
			// Throws if the token lacks a scope or client_id claim. Several scopes come as an array
			// claim and are joined with spaces.
			object scopeClaim = jwt.Payload["scope"];
			string scope = scopeClaim is string ? (string)scopeClaim : string.Join(" ", jwt.Claims.Where(c => c.Type == "scope").Select(c => c.Value));
			string ClientId = jwt.Payload["client_id"].ToString();

			var request = new RefreshTokenRequest
			{
				Address = discoveryResponse.TokenEndpoint,
				ClientId = ClientId,
				Scope = scope,
				GrantType = "refresh_token",
				RefreshToken = refreshToken.PlainTextValue
			};

			string correlationId = request.EnrichWithUniqueCorrelationId();

			ideaLogger.LogDebug("Renewing refresh and access tokens at '{RequestUri}' with correlation id '{CorrelationId}' and refresh token '{RefreshToken}'...", request.Address, correlationId, refreshToken.AnonymizedValue);

			TokenResponse response = await client.RequestRefreshTokenAsync(request, cancellationToken).ConfigureAwait(false);

			await EnsureHttpSuccess($"Renewing refresh and access tokens", request, response).ConfigureAwait(false);

			var newRefreshToken = new RefreshToken(response.RefreshToken);
			var newAccessToken = new AccessToken(response.AccessToken);

			ideaLogger.LogDebug("Obtained refresh token '{RefreshToken}' and access token '{AccessToken}' via requets to '{RequestUri}' with correlation id '{CorrelationId}' and refresh token '{OldRefreshToken}'.", newRefreshToken.AnonymizedValue, newAccessToken.AnonymizedValue, request.Address, correlationId, refreshToken.AnonymizedValue);

			return (newRefreshToken, newAccessToken);
		}
	}
}
