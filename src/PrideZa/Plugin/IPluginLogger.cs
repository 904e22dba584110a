using PrideZa.Diagnostics;

namespace PrideZa.Plugin
{
	/// <summary>
	/// Logger of a plugin in a host program: the suite's logger, which also keeps the plugin's
	/// shared objects (singletons) known to the log.
	/// </summary>
	public interface IPluginLogger : IIdeaLogger
	{
		void RegisterSharedObject(object sharedObject);
	}
}
