namespace PrideZa.License.Tools
{
	/// <summary>Keys of the user's account information in <see cref="IDE.Data"/>.</summary>
	public static class MiscInfo
	{
		public const int AccountType = 801;

		public const int AccountProvider = 802;

		public const int UserMail = 803;

		public const int LicenseId = 804;
	}
}
