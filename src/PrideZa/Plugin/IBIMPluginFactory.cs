namespace PrideZa.Plugin
{
	/// <summary>
	/// Makes a host program's BIM link and names the application it starts for it.
	/// </summary>
	public interface IBIMPluginFactory
	{
		string FeaAppName { get; }

		string PrideZaAppPath { get; }

		IApplicationBIM Create();
	}
}
