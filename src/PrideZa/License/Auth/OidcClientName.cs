namespace PrideZa.License.Auth
{
	/// <summary>The single sign-on providers.</summary>
	public enum OidcClientName
	{
		MicrosoftClient,
		GoogleClient,
	}
}
