namespace PrideZa.TeklaStructuresPlugin
{
	/// <summary>
	/// Names shared by the services of the Tekla link.
	/// </summary>
	internal static class ServiceContext
	{
		/// <summary>
		/// Logger name of the plugin component: its namespace.
		/// </summary>
		public const string PluginComponentNs = "PrideZa.TeklaStructuresPlugin";
	}
}
