/*
 * Keeps a plugin logger behind static methods: the static constructor passes DeltaFeed's result to
 * SingletonHolder1405, Init passes the caller's logger there instead, and GetLogger returns
 * IrisEmitter's result.
 */
using PrideZa.Plugin;
using Singletons;

namespace PrideZa.TeklaStructuresPlugin;

public static class TeklaStructuresLorderelLogger
{
	private static IPluginLogger logger;

	private static IPluginLogger Logger
	{
		get
		{
			return logger;
		}
		set
		{
			logger = value;
		}
	}

	static TeklaStructuresLorderelLogger()
	{
		SingletonHolder1405.InvokeStatic(DeltaFeed.InvokeStatic());
	}

	public static void Init(IPluginLogger logger)
	{
		SingletonHolder1405.InvokeStatic(logger);
	}

	public static IPluginLogger GetLogger()
	{
		return IrisEmitter.InvokeStatic();
	}
}
