using PrideZa.Common.Tools;

namespace PrideZa.License.Auth
{
	/// <summary>Stores the signed-in user and the remembered credentials.</summary>
	public interface IAuthenticationStorage
	{
		AuthenticatedUserStatus LoadAuthenticatedUserStatus();

		/// <summary>Stores the signed-in user; null removes it.</summary>
		void SaveAuthenticatedUserStatus(AuthenticatedUserStatus authenticatedUserStatus);

		WindowsCredentialManagerUserCredentials LoadStoredUserCredentials();

		void SaveStoredUserCredentials(WindowsCredentialManagerUserCredentials storedUserCredentials);
	}
}
