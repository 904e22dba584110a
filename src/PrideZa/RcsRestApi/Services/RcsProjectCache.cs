namespace PrideZa.RcsRestApi.Services
{
	/// <summary>
	/// Holds the projects the REST API clients have opened; no caller uses a member yet.
	/// </summary>
	public class RcsProjectCache : IRcsProjectCache
	{
	}
}
