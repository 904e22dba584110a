namespace SyneLin.PluginReg
{
	/// <summary>
	/// What the link installer hands a plugin registration: the folder the plugin assemblies are
	/// installed in.
	/// </summary>
	public class LinkInstallerIntegration
	{
		public LinkInstallerIntegration(string pluginDirectory)
		{
			PluginDirectory = pluginDirectory;
		}

		public string PluginDirectory { get; }
	}
}
