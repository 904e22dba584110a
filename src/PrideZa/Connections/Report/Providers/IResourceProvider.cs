namespace PrideZa.Connections.Report.Providers
{
	/// <summary>
	/// The single lookup point for localized report strings, keyed by resource name.
	/// </summary>
	public interface IResourceProvider
	{
		/// <summary>
		/// Get localized resource string by key
		/// </summary>
		/// <param name="key">localization key</param>
		public string GetString(string key);
	}
}
