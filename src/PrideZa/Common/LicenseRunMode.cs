namespace PrideZa.Common
{
	/// <summary>What the licence program is started for.</summary>
	public enum LicenseRunMode
	{
		/// <summary>To sign the user in.</summary>
		AuthenticateUser,
	}
}
