using PrideZa.Common;

namespace PrideZa.License.Auth
{
	/// <summary>Stores the signed-in user and the remembered credentials.</summary>
	public interface IAuthenticationStorage
	{
		AuthenticatedUserStatus LoadAuthenticatedUserStatus();

		WindowsCredentialManagerUserCredentials LoadStoredUserCredentials();

		void SaveStoredUserCredentials(WindowsCredentialManagerUserCredentials storedUserCredentials);
	}
}
