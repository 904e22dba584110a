namespace PrideZa.Common.Tools
{
	/// <summary>User name and password remembered in the Windows credential store.</summary>
	public class WindowsCredentialManagerUserCredentials
	{
		public string Username { get; set; }

		public string Password { get; set; }
	}
}
