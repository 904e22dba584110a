namespace PrideZa.Common.Tools
{
	/// <summary>
	/// The Windows credential store. Long values are kept split over two ("halved") or three ("thirded")
	/// entries, since one entry holds a limited size. Saving null removes the entry.
	/// </summary>
	public interface IWindowsCredentialManager
	{
		WindowsCredentialManagerUserCredentials LoadCredential(string target);

		WindowsCredentialManagerUserCredentials LoadHalvedCredential(string target);

		WindowsCredentialManagerUserCredentials LoadThirdedCredential(string target);

		string LoadHalvedToken(string target);

		void SaveCredential(string target, string description, WindowsCredentialManagerUserCredentials credentials);

		void SaveHalvedCredential(string target, string description, WindowsCredentialManagerUserCredentials credentials);

		void SaveThirdedCredential(string target, string description, WindowsCredentialManagerUserCredentials credentials);

		void SaveHalvedToken(string target, string description, string userName, string token);
	}
}
