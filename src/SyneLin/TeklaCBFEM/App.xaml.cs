/*
 * Hosts the Tekla plugin as a Prism WPF application and sets up logging and crash handling around
 * it. The constructor starts a file logger and logs a plugin-loaded event with a version string.
 * Prism then builds the main window from the container. Application_Startup sets the UI culture,
 * registers this assembly for error messages, and hooks two unhandled-exception paths that report
 * to Sentry and shut down with a fixed exit code. OnExit logs the session end and then disposes
 * the file logger.
 */
using Autofac;
using SyneLin.OpenModel;
using PrideZa.BimApi;
using PrideZa.BimImporter;
using PrideZa.BIM.Models;
using PrideZa.BIM.Services;
using PrideZa.BimApi.Python;
using PrideZa.Diagnostics;
using PrideZa.AppErrorHandler;
using Prism.Unity;
using System;
using System.Collections.Generic;
using ErrorHandlerPresentation.Logging;
using Prism.Ioc;
using Sentry;
using System.Reflection;
using System.Windows;
using System.Runtime.InteropServices;
using CI.CommonUI;
using SyneLin.Controls.Localization;
using System.Text.RegularExpressions;
using SyneLin.Controls;
using SyneLin.Controls.Models;
using CI.Common;
using SyneLin.WsBaseCoreLib.Message;

namespace SyneLin.TeklaCBFEM
{
    public partial class App : PrismApplication
    {
        private IIdeaLogger _logger = LoggerManager.Create<App>();

        /// <summary>
        /// Handle for the file logger started in the constructor; OnExit disposes it and sets it to
        /// null so disposal happens once.
        /// </summary>
        private IDisposable _logManager;

        public App()
        {
            // Started first so that the version lookup and the loaded event below are written to
            // the file log.
            _logManager = LoggerManager.StartFileLogger(false, "PrideZaLog", PrideZa.BimImporter.Global.Config.Settings.DetailedLogs);

            string versionInfo;
            try
            {
                // regex to get 1.0.2
                var regex = new Regex(@"\d*\.\d*\.\d*", RegexOptions.Singleline);
                MatchCollection matches = regex.Matches(Assembly.GetExecutingAssembly().GetName().ToString());
                if (matches.Count > 0 && matches[0].Groups.Count > 1)
                {
                    versionInfo = $"{matches[0].Groups[1]}";
                }
                else
                {
                    versionInfo = "unknown version";
                }
            }
            catch (Exception exc)
            {
                // On failure the fallback text matches the no-match case, so the loaded event is
                // still logged.
                _logger.LogError("Cannot get version of the plugin", exc);
                versionInfo = "unknown version";
            }

            _logger.LogInformation(new BimPluginLoadedEvent(Global.CadNameTekla, versionInfo));
        }

        protected override Window CreateShell()
        {
            // Prism shows the window returned here as the shell, with its dependencies resolved by
            // the container.
            return Container.Resolve<MainWindow>();
        }

        void Application_Startup(object sender, StartupEventArgs e)
        {
            // supports regional settings
            string input = System.Globalization.CultureInfo.CurrentCulture.Name;
            // A blank name, as with the invariant culture, leaves the UI culture unchanged.
            if (!String.IsNullOrWhiteSpace(input))
            {
                // Makes resource lookup on this thread follow the user's regional culture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(input);
            }

            PrideZa.AppErrorHandler.ErrorMessageHelper.FromAssemblies(new List<Assembly>() { Assembly.GetExecutingAssembly() });

            // Not all unhandled exceptions cause application terminating (e.g. when they occur on another thread). In order to prevent application's termination
            // in a situation when all plugins are already removed, we want to track such exceptions and terminate application on our own.
            AppDomain.CurrentDomain.UnhandledException += new System.UnhandledExceptionEventHandler(
                (object s, UnhandledExceptionEventArgs ex) =>
                {
                    // Logs the exception and sends it to Sentry before the app shuts down.
                    var sentryId = _logger.Log(SentrySdk.CaptureException, (Exception)ex.ExceptionObject);

                    Environment.ExitCode = PrideZa.AppErrorHandler.ErrorMessageHelper.UnhandledExceptionExitCode;
                    Shutdown(PrideZa.AppErrorHandler.ErrorMessageHelper.UnhandledExceptionExitCode);
                });

            // Unhandled exceptions that occur on the thread where application was created won't lead to app's termination, we also need to handle them here.
            this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(
                (object s, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs ex) =>
                {
                    var sentryId = _logger.Log(SentrySdk.CaptureException, ex.Exception);

                    // Marking it handled stops WPF's default crash, so the shutdown below runs
                    // with the chosen exit code.
                    ex.Handled = true;

                    Environment.ExitCode = PrideZa.AppErrorHandler.ErrorMessageHelper.UnhandledExceptionExitCode;
                    Shutdown(PrideZa.AppErrorHandler.ErrorMessageHelper.UnhandledExceptionExitCode);
                }
            );
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);

            // Written before the logger is disposed so the end-of-session message reaches the
            // file.
            _logger.LogInformation(PrideZa.AppErrorHandler.ErrorMessageHelper.LoggerEndSessionMessage(e.ApplicationExitCode));

            _logManager?.Dispose();
            _logManager = null;
        }
    }
}
