using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Auth
{
	/// <summary>Provides the access token of the signed-in user.</summary>
	public interface IAccessTokenProvider
	{
		Task<AccessToken> GetAccessTokenAsync(CancellationToken cancellationToken);

		Task<AccessToken> RegenerateAccessTokenAsync(CancellationToken cancellationToken);

		void ClearCachedAccessToken();
	}
}
