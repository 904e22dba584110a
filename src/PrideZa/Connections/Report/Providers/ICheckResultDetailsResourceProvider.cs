namespace PrideZa.Connections.Report.Providers
{
	/// <summary>
	/// Localized check result detail strings of the report, looked up by resource key (see CheckResultDetailsResourceProvider).
	/// </summary>
	public interface ICheckResultDetailsResourceProvider : IResourceProvider
	{
	}
}
