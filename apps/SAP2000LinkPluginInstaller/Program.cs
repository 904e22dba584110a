/*
 * Entry point that sets up logging, runs the installer with the command-line arguments and turns
 * the outcome into the process exit code.
 */
using PrideZa.Diagnostics;
using PrideZa.LinkPluginInstaller;
using System;

namespace CSiLinkPluginInstaller;

internal static class Program
{
    private const string AppName = "SAP2000";

    private static readonly IIdeaLogger logger =
        IdeaDiagnostics.GetLogger("SAP2000linkplugininstaller".ToLower(), LoggerCreationOptions.Default);

    public static int Main(string[] args)
    {
        // Passing -1 attaches to the parent process's console, so log output can appear when the
        // installer is started from a command prompt.
        var hasConsole = Kernel32Native.AttachConsole(-1);

        IdeaDiagnostics.Init("SAP2000LinkPluginInstaller.log", hasConsole,
            "https://examplePublicKey@o0.ingest.sentry.io/0", true, "SAP2000LinkPluginInstaller",
            "SAP2000linkplugininstaller".ToLower(), false, null, null, null, null);

        try
        {
            var installer = new CSiLinkPluginInstaller();
            // Exit code is 0 on success and 1 when Run returns false or anything throws.
            return installer.Run(args) ? 0 : 1;
        }
        catch (Exception e)
        {
            logger.LogCritical("{AppName} link installer failed", e, AppName);
        }

        return 1;
    }
}
