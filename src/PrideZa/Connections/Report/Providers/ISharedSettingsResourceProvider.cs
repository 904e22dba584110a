namespace PrideZa.Connections.Report.Providers
{
	/// <summary>
	/// Localized shared settings strings of the report, looked up by resource key (see SharedSettingsResourceProvider).
	/// </summary>
	public interface ISharedSettingsResourceProvider : IResourceProvider
	{
	}
}
