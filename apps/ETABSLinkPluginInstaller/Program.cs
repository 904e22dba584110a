/*
 * Attaches to the parent process's console when there is one, and sets up logging to a file and,
 * if attached, to the console. It then runs the installer with the command-line arguments. The
 * exit code is 0 on success, and 1 for a false result or any exception.
 */
using System;
using PrideZa.Diagnostics;
using PrideZa.LinkPluginInstaller;

namespace CSiLinkPluginInstaller
{
	internal static class Program
	{
		private const string AppName = "ETABS";
		private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger($"{AppName}linkplugininstaller".ToLower());

		public static int Main(string[] args)
		{
			// With -1, Win32 AttachConsole attaches to the parent process's console and returns
			// false when none exists.
			var consoleAttached = Kernel32Native.AttachConsole(-1);
			IdeaDiagnostics.Init("ETABSLinkPluginInstaller.log", consoleAttached, "https://PUBLIC_KEY@o0.ingest.sentry.io/0", true, $"{AppName}LinkPluginInstaller", $"{AppName}linkplugininstaller".ToLower(), false);

			try
			{
				// Exceptions that escape Run are logged as critical below, and the program then
				// exits with 1.
				return new CSiLinkPluginInstaller().Run(args) ? 0 : 1;
			}
			catch (Exception ex)
			{
				logger.LogCritical("{AppName} link installer failed", ex, AppName);
			}

			return 1;
		}
	}
}
