namespace PrideZa.License.Auth
{
	/// <summary>Tells who is signed in.</summary>
	public interface IAuthenticationInformationProvider
	{
		AuthenticatedUserInformation GetAuthenticatedUserInformation();
	}
}
