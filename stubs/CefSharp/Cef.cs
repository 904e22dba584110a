// Stands in for the CefSharp embedded Chromium browser: start-up settings, the runtime's
// initialised state, and the callback and handler contracts the suite implements. No browser
// engine runs here; Initialize only marks the runtime initialised.
using System;
using System.Collections.Generic;
using System.IO;

namespace CefSharp
{
    public enum LogSeverity
    {
        Verbose,
        Disable
    }

    public interface ISchemeHandlerFactory
    {
    }

    public class CefCustomScheme
    {
        public string SchemeName { get; set; }

        public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
    }

    public class CefSettings
    {
        private readonly List<CefCustomScheme> _schemes = new List<CefCustomScheme>();

        public string CachePath { get; set; }

        public string Locale { get; set; }

        public LogSeverity LogSeverity { get; set; }

        public string LogFile { get; set; }

        /// <summary>The browser sub-process beside the application, unless set otherwise.</summary>
        public string BrowserSubprocessPath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CefSharp.BrowserSubprocess.exe");

        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();

        public void RegisterScheme(CefCustomScheme scheme) => _schemes.Add(scheme ?? throw new ArgumentNullException(nameof(scheme)));

        public void DisableGpuAcceleration() => CefCommandLineArgs["disable-gpu"] = "1";
    }

    public static class CefSharpSettings
    {
        public static bool SubprocessExitIfParentProcessClosed { get; set; }
    }

    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        public static bool Initialize(CefSettings settings)
        {
            if (IsInitialized) throw new InvalidOperationException("Cef can only be initialized once per process.");
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            IsInitialized = true;
            return true;
        }

        public static void Shutdown()
        {
            IsInitialized = false;
        }
    }

    public interface IWebBrowser
    {
    }

    public interface IBrowser
    {
    }

    public class DownloadItem
    {
    }

    public interface IBeforeDownloadCallback
    {
        void Continue(string downloadPath, bool showDialog);
    }

    public interface IDownloadItemCallback
    {
    }

    public interface IDownloadHandler
    {
        bool CanDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, string url, string requestMethod);

        bool OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback);

        void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback);
    }

    public interface IPrintToPdfCallback : IDisposable
    {
        void OnPdfPrintFinished(string path, bool ok);
    }
}

// The suite imports the WPF browser namespace without naming a type of it.
namespace CefSharp.Wpf { internal static class NamespaceMarker { } }
