namespace PrideZa.License.Tools;

/// <summary>
/// Provides common functionality for reporting information about the current user by setting the Data Exchange values.
/// </summary>
internal class UserIdentityReportedBase
{
	/// <summary>
	/// Gets the Data Exchange collection where to store the user identity information.
	/// </summary>
	private readonly IDE de;

	/// <summary>
	/// Initializes a new instance of the <see cref="UserIdentityReportedBase"/> class.
	/// </summary>
	/// <param name="de">The Data Exchange collection where to store the user identity information.</param>
	public UserIdentityReportedBase(IDE de)
	{
		this.de = de;
	}

	/// <summary>
	/// Sets the DE values describing the type of the account (ideaaccount vs. prideza), login state and user email from the passed token.
	/// </summary>
	/// <param name="username">User name.</param>
	/// <param name="userToken">User token.</param>
	protected void SetDataExchangeValues(string username, JwtTokenBase userToken)
	{
		// The account type and provider are written every time; mail and licence ID only when
		// present, so earlier values stay when they are missing.
		de.Data[MiscInfo.AccountType] = "ideaaccount";
		de.Data[MiscInfo.AccountProvider] = "online";

		if (!string.IsNullOrEmpty(username))
		{
			de.Data[MiscInfo.UserMail] = username;
		}
		if (userToken != null)
		{
			de.Data[MiscInfo.LicenseId] = userToken.LicenseId;
		}
	}
}
