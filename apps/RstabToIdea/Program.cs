/*
 * Entry point that starts diagnostics logging, sets the language from the second argument, then
 * chooses a mode from the first argument. "BEAM" runs the beam workflow with the second and third
 * arguments, and "CON" raises an error. Exceptions from this choice are logged, and the end
 * message is logged either way.
 */
using System;
using System.Windows.Forms;
using PrideZa.Diagnostics;
using RstabToIdeaWizard;
using Sentry;

namespace RstabToIdea
{
    static class Program
    {
        static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("rstab.toidea.program");
        static IDisposable ideaDiagnostics = null;

        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            ideaDiagnostics = IdeaDiagnostics.Init("Rstab.log",
                                                false,
                                                "https://public-key@sentry.example/0", true,
                                                appName: "BIM RSTAB",
                                                parameterName: "bimrstab");

            ideaLogger.LogInformation($"RstabToIdea - start");

            // This runs before the try, so it needs at least two arguments, and its exceptions are
            // not caught or logged here.
            RstabToIdeaBase.SetLanguage(args[1]);

            try
            {

                // ToUpper makes the mode case-insensitive. Any other value matches no case and
                // does nothing.
                switch (args[0].ToUpper())
                {
                    case "BEAM":
                        new RstabToIdeaBeam().ExecuteProjectManager(args[1], args[2]);
                        break;
                    case "CON":
                        // The catch below catches this, so "CON" only produces a logged error.
                        throw new InvalidOperationException("Old link. Use link in to checkbot");
                }
            }
            catch (Exception e)
            {
                ideaLogger.LogError($"RstabToIdea failed", e);
            }
            finally
            {
                ideaLogger.LogInformation($"RstabToIdea - end");
            }
            
        }
    }
}
