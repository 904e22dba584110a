using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Diagnostics;
using Polly;
using Polly.Retry;
using PrideZa.Common.HttpCorrelationId;
using PrideZa.License.Tools;

namespace PrideZa.License.Auth;

/// <summary>
/// Implements an asynchronous adding of authentication header to an HTTP request.
/// </summary>
internal class AuthenticatedHttpRequestsDelegatingHandler : DelegatingHandler
{
	/// <summary>
	/// The access token provider to get access token for authentication header.
	/// </summary>
	private readonly IAccessTokenProvider accessTokenProvider;

	private static readonly PrideZa.Diagnostics.IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.auth.authhttphandler");

	/// <summary>
	/// A specification of transient-fault-recognizing policy, ensuring proper authorization header for the requests subject to HTTP 401 Unauthorized response.
	/// </summary>
	private readonly AsyncRetryPolicy<HttpResponseMessage> authorizationEnsuringPolicy;

	/// <summary>
	/// Initializes a new instance of the <see cref="AuthenticatedHttpRequestsDelegatingHandler"/> class using a particular <see cref="IAccessTokenProvider"/> implementation.
	/// </summary>
	/// <param name="accessTokenProvider">The access token provider.</param>
	public AuthenticatedHttpRequestsDelegatingHandler(IAccessTokenProvider accessTokenProvider)
	{
		this.accessTokenProvider = accessTokenProvider;
		// Retries once: RetryAsync without a count allows a single retry. A 401 response or any
		// exception triggers it, and the retry delegate re-reads the token.
		authorizationEnsuringPolicy = Policy
			.HandleResult<HttpResponseMessage>(r => this.ShouldBeRetried(r))
			.Or<Exception>()
			.RetryAsync(
				onRetryAsync: this.OnRequestRetryAsync);
	}

	private bool ShouldBeRetried(HttpResponseMessage response)
	{
		var correlationId = response.GetCorrelationId();
		bool shouldBeRetried = response.StatusCode == HttpStatusCode.Unauthorized;
		if (shouldBeRetried)
		{
			string requestMethod = response.RequestMessage != null ? response.RequestMessage.Method.ToString() : "";
			string requestUri = response.RequestMessage != null ? response.RequestMessage.RequestUri.ToString() : "";
			ideaLogger.LogDebug("HTTP response {StatusCode} ({StatusMessage}) implies authenticated request retry for request {RequestMethod} '{RequestUri}' with id '{CorrelationId}'.",
				(int)response.StatusCode, response.StatusCode, requestMethod, requestUri, correlationId);
		}
		return shouldBeRetried;
	}

	private async Task OnRequestRetryAsync(DelegateResult<HttpResponseMessage> outcome, int retryNumber)
	{
		string? correlationId = null;
		if (outcome.Exception != null)
		{
			// exception occured during request
			if (outcome.Exception.Data != null && outcome.Exception.Data.Contains("CorrelationId"))
			{
				correlationId = outcome.Exception.Data["CorrelationId"]!.ToString();
			}
			ideaLogger.LogDebug("On retry called after failed request with correlation id '{CorrelationId}' and retry {RetryNumber}", outcome.Exception, correlationId, retryNumber);
		}
		else
		{
			// HTTP 401 Unauthorized was returned
			correlationId = outcome.Result.GetCorrelationId();
			ideaLogger.LogDebug("On retry called after HTTP response status code {StatusCode} ({StatusMessage}) with with correlation id '{CorrelationId}' and retry {RetryNumber}.",
				(int)outcome.Result.StatusCode, outcome.Result.StatusCode, correlationId, retryNumber);

			// A new token is fetched only for a 401; exceptions are retried with the token already
			// cached.
			if (outcome.Result.StatusCode == HttpStatusCode.Unauthorized)
			{
				ideaLogger.LogDebug("Refreshing the access token to retry the HTTP request with id '{CorrelationId}' (retry {RetryNumber}).", correlationId, retryNumber);

				try
				{
					await RefreshTokenAsync(correlationId).ConfigureAwait(false);
				}
				catch (Exception ex)
				{
					ideaLogger.LogDebug("Refresh of the access token to retry the HTTP request with id '{CorrelationId}' failed", ex, correlationId);
				}
			}
		}
	}

	/// <summary>
	/// Sends an HTTP request to the inner handler to send to the server as an asynchronous operation. Sets HTTP authentication header.
	/// </summary>
	/// <param name="request">The HTTP request message to send to the server.</param>
	/// <param name="cancellationToken">A cancellation token to cancel operation.</param>
	/// <returns>The task that sends HTTP request message.</returns>
	protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
	{
		// The header is set inside the retried delegate, so the retry sends the refreshed token.
		// The same request object is sent again.
		var response = await authorizationEnsuringPolicy.ExecuteAsync(async () =>
		{
			var correlationId = request.GetCorrelationId();
			var accessToken = await this.RetrieveTokenAsync(correlationId).ConfigureAwait(false);

			ideaLogger.LogDebug("Setting the Bearer authentication header to '{AccessToken}'.", accessToken.AnonymizedValue);

			request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken.PlainTextValue);
			return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

		}).ConfigureAwait(false);

		return response;
	}

	private async Task<AccessToken> RefreshTokenAsync(string? correlationId)
	{
		ideaLogger.LogDebug("Regenerating new access token for HTTP request with id '{CorrelationId}'...", correlationId);

		// CancellationToken.None: the caller's cancellation does not stop a token refresh.
		AccessToken regeneratedAccessToken = await accessTokenProvider.RegenerateAccessTokenAsync(CancellationToken.None).ConfigureAwait(false);

		ideaLogger.LogDebug("Regenerated new access token '{AccessToken}' for HTTP request with id '{CorrelationId}'.", regeneratedAccessToken.AnonymizedValue, correlationId);

		return regeneratedAccessToken;
	}

	private async Task<AccessToken> RetrieveTokenAsync(string? correlationId)
	{
		ideaLogger.LogDebug("Retrieving cached access token for HTTP request with id '{CorrelationId}'...", correlationId);

		AccessToken accessToken = await accessTokenProvider.GetAccessTokenAsync(CancellationToken.None).ConfigureAwait(false);

		ideaLogger.LogDebug("Retrievied cached access token '{AccessToken}' for HTTP request with id '{CorrelationId}'.", accessToken.AnonymizedValue, correlationId);

		return accessToken;
	}
}
