namespace PrideZa.SharedSettings.UI.Models
{
	/// <summary>
	/// An application that uses the shared settings; ToStringValue gives its StringApplications name.
	/// </summary>
	public enum Application
	{
		Connection,
		Member,
		Detail,
		Checkbot,
		RCS,
	}
}
