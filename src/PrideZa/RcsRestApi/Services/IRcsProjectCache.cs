namespace PrideZa.RcsRestApi.Services
{
	/// <summary>
	/// Holds the projects the REST API clients have opened.
	/// </summary>
	public interface IRcsProjectCache
	{
	}
}
