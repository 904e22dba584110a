namespace PrideZa.ZennefenLink.Identifiers
{
	/// <summary>
	/// Identifies the load case or combination that a result belongs to.
	/// </summary>
	public class LoadIdentifier
	{
	}
}
