/*
 * Holds one process-wide plugin logger that starts as NullLogger.Instance until Init replaces it
 * for later GetLogger calls.
 */
using PrideZa.Plugin;

namespace PrideZa.TeklaStructuresPlugin
{
	public static class TeklaStructuresLorderelLogger
    {
		static TeklaStructuresLorderelLogger()
		{
			Logger = NullLogger.Instance;
		}

		private static IPluginLogger Logger { get; set; }
		public static void Init(IPluginLogger logger)
		{
			Logger = logger;
		}

		public static IPluginLogger GetLogger()
		{
			return Logger;
		}
	}
}
