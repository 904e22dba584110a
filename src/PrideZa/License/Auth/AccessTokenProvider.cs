using System.Threading.Tasks;
using PrideZa.Diagnostics;
using System.Threading;
using PrideZa.License.Tools;
using System;

namespace PrideZa.License.Auth;

/// <summary>
/// Provides methods to get the cached access token or obtain a new one when it is not cached or has expired.
/// </summary>
internal class AccessTokenProvider : AuthenticationHandlerBase, IAccessTokenProvider
{
	private readonly IAuthenticationStorage authenticationStorage;

	private static readonly PrideZa.Diagnostics.IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.auth.accesstokenprovider");

	/// <summary>
	/// The cached access token.
	/// </summary>
	private AccessToken? cachedAccessToken;

	/// <summary>
	/// Initializes a new instance of the <see cref="AccessTokenProvider"/> class.
	/// </summary>
	/// <param name="webClient">The identity provider web client instance to obtain new tokens.</param>
	public AccessTokenProvider(IAuthenticationWebServiceClient webClient, IConfigurationStorage licenseConfigurationStorage, IAuthenticationStorage authenticationStorage, ICrossProcessCommunication crossProcessCommunication, IDiagnosticsScopeSetter diagnosticsScopeSetter, ILicenseAppRunner licenseAppRunner, IDE de) : base(webClient, licenseConfigurationStorage, authenticationStorage, crossProcessCommunication, diagnosticsScopeSetter, licenseAppRunner, de, null, null, null)
	{
		ideaLogger.LogTrace("Constructing...");
		this.authenticationStorage = authenticationStorage;
	}

	/// <inheritdoc/>
	public async Task<AccessToken> GetAccessTokenAsync(CancellationToken cancellationToken)
	{
		if (this.cachedAccessToken == null)
		{
			ideaLogger.LogDebug("Access token is not cached and needs to be loaded or regenerated.");

			var status = authenticationStorage.LoadAuthenticatedUserStatus();
			if (status != null && status.AccessToken != null)
			{
				ideaLogger.LogDebug("Loaded access token '{AccessToken}'.", status.AccessToken.AnonymizedValue);
				this.cachedAccessToken = status.AccessToken;
			}
			else
			{
				ideaLogger.LogDebug("The access token was not found in the storage, needs to be regenerated.");
				// RegenerateAccessTokenAsync fills cachedAccessToken, which is dereferenced below.
				await this.RegenerateAccessTokenAsync(cancellationToken).ConfigureAwait(false);
			}
		}
		ideaLogger.LogDebug("Returning cached access token '{AccessToken}'.", this.cachedAccessToken.AnonymizedValue);
		return this.cachedAccessToken;
	}

	/// <inheritdoc/>
	public async Task<AccessToken> RegenerateAccessTokenAsync(CancellationToken cancellationToken)
	{
		ideaLogger.LogDebug("Regenerating access token...");

		var (authenticationResult /*unused*/, accessToken) = await this.ObtainTokensAsync(cancellationToken).ConfigureAwait(false);

		this.cachedAccessToken = accessToken;

		ideaLogger.LogDebug("Regenerated access token '{AccessToken}'.", this.cachedAccessToken.AnonymizedValue);

		return this.cachedAccessToken;
	}

	public void ClearCachedAccessToken()
	{
		ideaLogger.LogDebug("Clearing cached access token...");
		this.cachedAccessToken = null;
	}
}
