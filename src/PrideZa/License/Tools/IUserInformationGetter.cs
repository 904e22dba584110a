namespace PrideZa.License.Tools
{
	/// <summary>Tells who the current Windows user is.</summary>
	public interface IUserInformationGetter
	{
		string GetCurrentUserSid();
	}
}
