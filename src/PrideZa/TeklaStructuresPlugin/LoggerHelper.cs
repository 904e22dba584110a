namespace PrideZa.TeklaStructuresPlugin
{
	using PrideZa.Diagnostics;

	/// <summary>
	/// Loggers of the Tekla link's parts, named under the Tekla importer's log.
	/// </summary>
	internal static class LoggerHelper
	{
		public static IIdeaLogger GetTeklaLogger(string name)
		{
			return LogManager.GetLogger(Log_Names.BimApi_Importer_TeklaStructure + "." + name);
		}
	}
}
