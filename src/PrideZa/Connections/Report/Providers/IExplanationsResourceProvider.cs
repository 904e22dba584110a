namespace PrideZa.Connections.Report.Providers
{
	/// <summary>
	/// Localized explanation strings of the report, looked up by resource key (see ExplanationsResourceProvider).
	/// </summary>
	public interface IExplanationsResourceProvider : IResourceProvider
	{
	}
}
