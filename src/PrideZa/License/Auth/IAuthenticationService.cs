using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Auth
{
	/// <summary>Signs the user in and out.</summary>
	public interface IAuthenticationService
	{
		Task<string> SignInAsync(string userName, string password, bool rememberUserName, bool rememberPassword, EmbeddedOperationMode signInMode, CancellationToken cancellationToken);

		Task<string> SignInMicrosoftAsync(string userName, string password, bool rememberUserName, bool rememberPassword, EmbeddedOperationMode signInMode, CancellationToken cancellationToken);

		Task<string> SignInGoogleAsync(string userName, string password, bool rememberUserName, bool rememberPassword, EmbeddedOperationMode signInMode, CancellationToken cancellationToken);

		Task SignOutAsync(CancellationToken cancellationToken);
	}
}
