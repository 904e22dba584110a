using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Auth
{
	/// <summary>Client of the authentication web service.</summary>
	public interface IAuthenticationWebServiceClient
	{
		Task<(RefreshToken RefreshToken, AccessToken AccessToken)> SignInAsync(string username, string password, CancellationToken cancellationToken);

		Task<(RefreshToken RefreshToken, AccessToken AccessToken)> SignInSsoInternalAsync(OidcClientName oidcClientName, CancellationToken cancellationToken);

		Task SignOutAsync(RefreshToken refreshToken, CancellationToken cancellationToken);

		Task<(RefreshToken RefreshToken, AccessToken AccessToken)> RenewTokensAsync(RefreshToken refreshToken, AccessToken accessToken, CancellationToken cancellationToken);
	}
}
