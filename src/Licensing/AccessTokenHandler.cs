/*
 * Attaches an access token to each outgoing HTTP request and retries once when the send throws or
 * the server answers 401 Unauthorized. SendAsync runs every attempt inside the Polly policy built
 * in the constructor. Each attempt resolves a scope from the request, asks the provider to refresh
 * the token, sets the Authorization header and forwards the request to the inner handler. Between
 * attempts, OnRetryAsync logs the failure and, for a 401, asks the provider for a token before the
 * second attempt. In the code shown, the scope string only feeds log messages and is never passed
 * to the provider.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using Polly;
using Polly.Retry;

namespace Licensing
{
    internal class AccessTokenHandler : DelegatingHandler
    {
        private readonly IAccessTokenProvider accessTokenProvider;

        private static readonly IIdeaLogger Logger = IdeaDiagnostics.GetLogger(MessageCatalog.GetString(14054), (LoggerCreationOptions)1);

        /// <summary>
        /// Built once per handler instance. Polly's RetryAsync without a count retries a single
        /// time, so a request is sent at most twice. After the second attempt, its response is
        /// returned or its exception is rethrown.
        /// </summary>
        private readonly AsyncRetryPolicy<HttpResponseMessage> retryPolicy;

        public AccessTokenHandler(IAccessTokenProvider accessTokenProvider)
        {
            this.accessTokenProvider = accessTokenProvider;
            // Any exception counts as a failure here, including cancellation, so a cancelled send
            // is also attempted a second time.
            retryPolicy = Policy.HandleResult<HttpResponseMessage>(new Func<HttpResponseMessage, bool>(IsUnauthorized)).Or<Exception>().RetryAsync(new Func<DelegateResult<HttpResponseMessage>, int, Task>(OnRetryAsync));
        }

        /// <summary>
        /// Polly uses this as its result predicate. Only a 401 triggers a retry; every other status
        /// passes straight back to the caller.
        /// </summary>
        private bool IsUnauthorized(HttpResponseMessage response)
        {
            string scope = ScopeResolver.GetScope(response);
            bool unauthorized = response.StatusCode == HttpStatusCode.Unauthorized;
            if (unauthorized)
            {
                // A response with no RequestMessage is logged with empty method and URI strings
                // rather than throwing.
                string method = response.RequestMessage != null ? response.RequestMessage.Method.ToString() : "";
                string uri = response.RequestMessage != null ? response.RequestMessage.RequestUri.ToString() : "";
                Logger.LogDebug(MessageCatalog.GetString(13752), new object[]
                {
                    (int)response.StatusCode,
                    response.StatusCode,
                    method,
                    uri,
                    scope
                });
            }
            return unauthorized;
        }

        /// <summary>
        /// Runs after a failed first attempt, with a retryCount of 1, and before the retry starts.
        /// </summary>
        private async Task OnRetryAsync(DelegateResult<HttpResponseMessage> outcome, int retryCount)
        {
            string scope = null;
            if (outcome.Exception != null)
            {
                // The scope is read from the exception's Data under a catalog key. It stays null
                // when that key is absent.
                if (outcome.Exception.Data != null && outcome.Exception.Data.Contains(MessageCatalog.GetString(5356)))
                {
                    scope = outcome.Exception.Data[MessageCatalog.GetString(5356)].ToString();
                }
                Logger.LogWarning(MessageCatalog.GetString(32874), outcome.Exception, new object[]
                {
                    scope,
                    retryCount
                });
                return;
            }

            scope = ScopeResolver.GetScope(outcome.Result);
            Logger.LogDebug(MessageCatalog.GetString(33072), new object[]
            {
                (int)outcome.Result.StatusCode,
                outcome.Result.StatusCode,
                scope,
                retryCount
            });
            // Only a 401 result goes on to fetch a token.
            if (outcome.Result.StatusCode != HttpStatusCode.Unauthorized)
            {
                return;
            }

            Logger.LogDebug(MessageCatalog.GetString(33366), new object[]
            {
                scope,
                retryCount
            });
            // A failure here is logged and swallowed so that the retry still runs. The retried
            // attempt refreshes the token itself in SendAsync.
            try
            {
                await GetAccessTokenAsync(scope).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Logger.LogWarning(MessageCatalog.GetString(33572), ex, new object[]
                {
                    scope
                });
            }
        }

        /// <summary>
        /// Returns the provider's current token without forcing a refresh, and logs its expiry.
        /// </summary>
        private async Task<AccessToken> GetAccessTokenAsync(string scope)
        {
            Logger.LogDebug(MessageCatalog.GetString(33746), new object[]
            {
                scope
            });
            AccessToken token = await accessTokenProvider.GetAccessTokenAsync(CancellationToken.None).ConfigureAwait(false);
            Logger.LogDebug(MessageCatalog.GetString(33898), new object[]
            {
                token.ExpiresAt,
                scope
            });
            return token;
        }

        /// <summary>
        /// Forces the provider to refresh and logs the new expiry. SendAsync calls this on every
        /// attempt, not only after a 401.
        /// </summary>
        private async Task<AccessToken> RefreshAccessTokenAsync(string scope)
        {
            Logger.LogDebug(MessageCatalog.GetString(34076), new object[]
            {
                scope
            });
            AccessToken token = await accessTokenProvider.RefreshAccessTokenAsync(CancellationToken.None).ConfigureAwait(false);
            Logger.LogDebug(MessageCatalog.GetString(34230), new object[]
            {
                token.ExpiresAt,
                scope
            });
            return token;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            return await retryPolicy.ExecuteAsync(new Func<Task<HttpResponseMessage>>(async () =>
            {
                string scope = ScopeResolver.GetScope(request);
                AccessToken token = await RefreshAccessTokenAsync(scope).ConfigureAwait(false);
                Logger.LogDebug(MessageCatalog.GetString(43976), new object[]
                {
                    token.ExpiresAt
                });
                // The header is overwritten on each attempt, so the retry carries the token just
                // refreshed rather than the rejected one.
                request.Headers.Authorization = new AuthenticationHeaderValue(MessageCatalog.GetString(44097), token.Value);
                return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            })).ConfigureAwait(false);
        }
    }
}
