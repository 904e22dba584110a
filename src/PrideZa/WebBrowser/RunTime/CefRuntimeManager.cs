using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using CefSharp;
using CefSharp.Wpf;
using PrideZa.ApplicationBase.AppShutdown;
using PrideZa.Diagnostics;
using PrideZa.WebBrowser.Html;

namespace PrideZa.WebBrowser.RunTime
{
	/// <summary>
	/// This class is responsible for initializing and shutting down the Cef runtime.
	/// </summary>
	/// <remarks>
	/// Because some parts of the plugin are completely independent, each part of the plugin might want to use this component
	/// (when calling <see cref="CefRuntimeManager.MakeSureCefIsInitialized" />) independently.
	/// Hence, the implementation assumes that the method may be called by multiple parts of the plugin independently.
	/// </remarks>
	public class CefRuntimeManager : IAppShutdownParticipant
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("webbrowser.htmlcontrol.runtime.cef");

		public static void MakeSureCefIsInitialized()
		{
			// The working directory is switched to this assembly's folder before anything else, so
			// relative paths resolved by Cef start from there; a null folder falls back to an
			// empty string.
			Directory.SetCurrentDirectory(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty);
			ideaLogger.LogDebug("Html control CurrentDirectory + {0}", Directory.GetCurrentDirectory());
			ideaLogger.LogDebug("Html control Assembly directory + {0}", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

			// Cef can only be initialized once per process, so repeat calls from independent
			// callers only adjust the working directory and log.
			if (CefSharp.Cef.IsInitialized != true)
			{
				string cacheRootPath = GetCacheFolderPath();
				ideaLogger.LogDebug("Cef cache folder path is {Path}", cacheRootPath);

				// The shared cache root is removed before this process creates its own subfolder;
				// otherwise the new folder would be deleted with it.
				TryDeleteCacheIfCefIsNotRunning(cacheRootPath);

				// If the browser process dies and leaves the file lock, it may cause a crash later on (if the process is not killed due to unlocked cache).
				// since CEF 91.0.0.0 there is a grace period, if the process in case of crash detects the folder is already locked (the process didn't exit properly), the process exits gracefully.
				// In such a case a crash dialog is written into $LOCALAPPDATA/CrashDumps folder (the log file contains "Failed to create directory", and "cannot create file").
				// After accumulating a certain number of attempts, the folder may be cleaned up only with the CrashDumps folder.
				string cachePath = Path.Combine(cacheRootPath, Process.GetCurrentProcess().Id.ToString());
				ideaLogger.LogDebug("Initializing Cef with cache folder for this process {Path}", cachePath);

				// In case of multiple instances within this process (not only multiple windows), the cache folders will be shared across them.

				// If the cache directory exists from a previous run of another instance of the application with the same process ID (in the same directory),
				// we skip creating it. It can happen upon forced shutdown from the Task manager or Visual studio.
				if (!Directory.Exists(cachePath))
				{
					ideaLogger.LogDebug("Creating Cef cache folder for this process {Path}", cachePath);
					Directory.CreateDirectory(cachePath);
				}

				var cefSettings = new CefSettings()
				{
					CachePath = cachePath,
					// UI culture is used sometimes, such as when a webpage has specified locale as default and language-independent locale options are not provided.
					// It affects the accept-language http header. UI culture is recommended as it is more relevant.
					Locale = System.Globalization.CultureInfo.CurrentUICulture.ToString(),
				};

				// Verbose logs go inside the per-process cache folder, so they are removed along
				// with it by a later cleanup.
				if (IdeaDiagnostics.RunningInDevOrTestingEnvironment())
				{
					var logPath = Path.Combine(cachePath, "chrome_verbose.log");
					ideaLogger.LogDebug("Activating Cef verbose logging to {Path}", logPath);
					cefSettings.LogSeverity = LogSeverity.Verbose;
					cefSettings.LogFile = logPath;
				}
				else
				{
					ideaLogger.LogDebug("Deactivating Cef logging");
					cefSettings.LogSeverity = LogSeverity.Disable;
				}

				// Register localfile scheme we use for local resources inside the packaged CefSharp HTML control.
				cefSettings.RegisterScheme(new CefCustomScheme
				{
					SchemeName = "localfile",
					SchemeHandlerFactory = new CefSharpSchemeLocalFileHandlerFactory()
				});

				// Disable disk caching of the HTML resources
				cefSettings.CefCommandLineArgs.Add("disable-application-cache", "1");
                cefSettings.CefCommandLineArgs.Add("disable-gpu-shader-disk-cache", "1");

                // CefSettings used GPU accelaration by default, setting CefSettings.DisableGpuAcceleration method explicitly disables GPU acceleration
                // Disabling GPU in order to fix cefsharp issues with?ATI Radeon™ HD 5400-Series  (https://support.amd.com/en-us/kb-articles/Pages/AMD-Catalyst-Driver-Known-Issues.aspx)
                cefSettings.DisableGpuAcceleration();

                // Setting this will cause the CefSharp.BrowserSubProcess.exe to exit gracefully when the parent (main process) exits (killed or gracefully exits).
                CefSharpSettings.SubprocessExitIfParentProcessClosed = true;

				// The Browser subprocesses names are original - the names are original CefSharp names, they are not renamed in the release assembly
				// (to avoid problems with CommonUI.Shell.Runner.exe that uses AssemblyMetadata).

				var original = Path.GetDirectoryName(cefSettings.BrowserSubprocessPath);
				var target = Path.GetFileName(cefSettings.BrowserSubprocessPath);

				ideaLogger.LogDebug("Html control browser subprocess path + {0}", Path.GetDirectoryName(cefSettings.BrowserSubprocessPath));

				if (original is not null && !original.Contains("native"))
				{
					// When the subprocess path is not already under a "native" folder, it is moved
					// two levels up into a sibling "native" folder, keeping the executable file
					// name.
					var nativepath = Path.GetFullPath(Path.Combine(original, "..","..", "native"));
					cefSettings.BrowserSubprocessPath = Path.Combine(nativepath, target);

					ideaLogger.LogDebug("Html control new browser subprocess path + {0}", Path.GetDirectoryName(cefSettings.BrowserSubprocessPath));
				}

				// Every setting above must be in place before this call; Cef ignores later changes
				// to them.
				CefSharp.Cef.Initialize(cefSettings);
				ideaLogger.LogDebug("Cef is initialized");
			}
		}

		public Task OnAppExitAsync(Application application)
		{
			ideaLogger.LogDebug("Cef runtime on exit");

			// Shutdown runs only if initialization happened, so exiting without ever showing a
			// browser does nothing.
			if (CefSharp.Cef.IsInitialized == true)
			{
				var uiAppDispatcher = application?.Dispatcher;
				// Cef.Shutdown must run on the UI thread that initialized Cef, while its
				// dispatcher is still alive.
				Ensure.Assert(uiAppDispatcher != null, "Application dispatcher should not be null");
				Ensure.Assert(uiAppDispatcher.CheckAccess(), "This code must be executed on the application dispatcher");
				Ensure.Assert(!uiAppDispatcher.HasShutdownStarted, "Application dispatcher should not be shutting down");
				Ensure.Assert(!uiAppDispatcher.HasShutdownFinished, "Application dispatcher should not be shut down");

				ideaLogger.LogDebug("Cef is initialized, shutting it down");

				CefSharp.Cef.Shutdown();
			}
			else
			{
				ideaLogger.LogDebug("Cef is not initialized, skipping the shutdown");
			}

			return Task.CompletedTask;
		}
		/// <summary>
		/// Returns the cache root shared by all processes, under the local application data folder.
		/// </summary>
		private static string GetCacheFolderPath()
		{
			return Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
				Path.Combine([$"SYNELIN", $"CefSharpCache"])
			);
		}

		/// <summary>
		/// Deletes the whole cache root, including folders of other processes, but only when no
		/// CefSharp.BrowserSubprocess process is running; any failure is logged and swallowed so
		/// initialization still continues.
		/// </summary>
		private static void TryDeleteCacheIfCefIsNotRunning(string cache)
		{
			try
			{
				var browserSubProcesses = Process.GetProcessesByName("CefSharp.BrowserSubprocess");
				ideaLogger.LogTrace("There are {Count} running CefSharp.BrowserSubprocess processes", browserSubProcesses.Length);

				// Any running subprocess, even one owned by another instance, blocks the delete,
				// because its cache folder may still be locked.
				if (!browserSubProcesses.Any() && Directory.Exists(cache))
				{
					ideaLogger.LogDebug("There are no running CefSharp.BrowserSubprocess processes and directory {Path} exists, deleting it", cache);
					Directory.Delete(cache, true);
				}
			}
			catch (Exception ex)
			{
				ideaLogger.LogDebug("TryDeleteCacheIfCefIsNotRunning failed with {ExceptionType} {ExceptionMessage}", ex.GetType().Name, ex.Message);
				// This exception does not cause trouble in the plugin, so we just log it. this is to avoid strangling the plugin over an attempted workaround for a different problem.
			}
		}
	}
}
