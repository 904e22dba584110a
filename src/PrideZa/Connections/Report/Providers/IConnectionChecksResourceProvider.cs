namespace PrideZa.Connections.Report.Providers
{
	/// <summary>
	/// Localized connection check strings of the report, looked up by resource key (see ConnectionChecksResourceProvider).
	/// </summary>
	public interface IConnectionChecksResourceProvider : IResourceProvider
	{
	}
}
