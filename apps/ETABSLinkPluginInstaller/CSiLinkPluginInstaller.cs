/*
 * Checks for, adds and removes this plugin's entry in the ETABS settings file of the
 * highest-numbered ETABS folder under local application data. Each operation finds that file,
 * loads it through CSiSettingsManager and looks up the entry by the name the manager builds.
 * Before saving a change, it copies the file to a timestamped backup. A missing folder or file
 * gives a "register manually" failure, and other exceptions give a general failure. Install
 * detection creates the ETABS helper COM object from its ProgID and asks it for the ETABS object;
 * any exception there counts as not installed.
 */
using System;
using System.IO;
using System.Linq;
using ETABSv1;
using PrideZa.Diagnostics;
using PrideZa.LinkPluginInstaller;

namespace CSiLinkPluginInstaller
{
	internal class CSiLinkPluginInstaller : LinkPluginInstallerBase
	{
		private const string SettingsFileDir = @"Computers and Structures\ETABS {0}";
		private const string SettingsFileName = @"ETABSv{0}.settings";
		private const string AppName = "ETABS";
		private const string ObjectString = "CSI.ETABS.API.ETABSObject";
		private const string CSiSettingsDir = @"Computers and Structures";

		/// <summary>
		/// Resolves to the lower-case name "etabslinkplugininstaller", the same logger name that
		/// Program uses.
		/// </summary>
		private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger($"{AppName}linkplugininstaller".ToLower());

		protected override bool IsApplicationInstalled()
		{
			logger.LogInformation("IsApplicationInstalled starting");
			// With throwOnError set to true, an unregistered ProgID throws instead of returning
			// null, so a missing ETABS lands in the catch.
			try
			{
				// ReSharper disable once SuspiciousTypeConversion.Global
				var api = (cHelper)(Activator.CreateInstance(Type.GetTypeFromProgID("ETABSv1.Helper", true)
				                                             ?? throw new NullReferenceException("Unable to get ETABS type."))
				                    ?? throw new NullReferenceException("Unable to create instance of ETABS helper"));

				// The returned object is discarded: only whether this call throws decides the
				// result.
				api.GetObject(ObjectString);

				logger.LogInformation("{AppName} is installed", AppName);
				return true;
			}
			catch
			{
				logger.LogInformation("{AppName} is not installed", AppName);
				return false;
			}
		}

		protected override bool IsRegistered()
		{
			try
			{
				logger.LogInformation("IsRegistered starting");
				var settingsFilePath = GetSettingsFilePath();
				var manager = new CSiSettingsManager(logger, settingsFilePath, AppName);
				var plugin = manager.GetIdeaPlugin();
				var result = false;
				if (plugin != null)
				{
					// An entry whose path points outside IdeaDirectory counts as not registered;
					// the case-sensitive prefix test means a path with different casing also
					// fails.
					result = plugin.Path.StartsWith(IdeaDirectory);
				}

				logger.LogInformation("{AppName} is registered {registered}", AppName, result);
				return result;
			}
			catch (DirectoryNotFoundException e)
			{
				logger.LogDebug("IsRegistered", e);
			}
			catch (FileNotFoundException e)
			{
				logger.LogDebug("IsRegistered", e);
			}
			catch (Exception ex)
			{
				logger.LogWarning("IsRegistered failed.", ex);
			}

			return false;
		}

		protected override RegisterResult Register()
		{
			try
			{
				var settingsFilePath = GetSettingsFilePath();
				var manager = new CSiSettingsManager(logger, settingsFilePath, AppName);
				var plugin = manager.GetIdeaPlugin();
				// IsRegistered reloads the file on its own, so a matching entry whose path lies
				// elsewhere is removed here and replaced with one under IdeaDirectory.
				if (plugin == null || !IsRegistered())
				{
					if (plugin != null)
					{
						manager.RemovePlugin(plugin);
					}

					var name = manager.IdeaPluginName;
					var path = Path.Combine(IdeaDirectory, $"{name}.dll");
					// For a Version of 23.1 this gives "PrideZa Checkbot 23.1"; a null Version
					// leaves just the dot.
					var text = $"PrideZa Checkbot {Version?.Major}.{Version?.Minor}";

					var newPlugin = new PlugIn(name, path, text);
					manager.AddPlugin(newPlugin);
					logger.LogInformation("Register new plugin " + name + ": " + path);
					// The backup copies the file before Save rewrites it; its bool result is
					// ignored, so a failed backup does not stop the save.
					CreateBackup(settingsFilePath);
					manager.Save();
				}
				else
				{
					logger.LogInformation("Plugin for current version already exists");
				}

				return RegisterResult.Success();
			}
			catch (DirectoryNotFoundException e)
			{
				logger.LogDebug("Registration of Idea - {AppName} plugin failed.", e, AppName);
				return GetRegisterManuallyResult();
			}
			catch (FileNotFoundException e)
			{
				logger.LogDebug("Registration of Idea - {AppName} plugin failed.", e, AppName);
				return GetRegisterManuallyResult();
			}
			catch (Exception e)
			{
				logger.LogWarning("Registration of Idea - {AppName} plugin failed.", e, AppName);
				return RegisterResult.Failed("Registration of Idea - ETABS plugin failed.\r\n" + e.Message);
			}
		}

		protected override RegisterResult Unregister()
		{
			try
			{
				var settingsFilePath = GetSettingsFilePath();
				var manager = new CSiSettingsManager(logger, settingsFilePath, AppName);
				var plugin = manager.GetIdeaPlugin();
				// An entry pointing outside IdeaDirectory is left in place and the call still
				// reports success.
				if (plugin != null && IsRegistered())
				{
					manager.RemovePlugin(plugin);
					CreateBackup(settingsFilePath);
					manager.Save();
				}

				return RegisterResult.Success();
			}
			catch (DirectoryNotFoundException e)
			{
				logger.LogDebug("Unregistration of Idea - {AppName} plugin failed.", e, AppName);
				return GetRegisterManuallyResult(false);
			}
			catch (FileNotFoundException e)
			{
				logger.LogDebug("Unregistration of Idea - {AppName} plugin failed.", e, AppName);
				return GetRegisterManuallyResult(false);
			}
			catch (Exception e)
			{
				return RegisterResult.Failed("Unregistration of Idea - ETABS plugin failed.\r\n" + e.Message);
			}
		}

		private static bool CreateBackup(string filePath)
		{
			try
			{
				// A file named ETABSv22.settings gets a backup named
				// ETABSv22-yy-MM-dd_HH-mm-ss.settings in the same folder.
				var backupFilePath = Path.Combine(
					Path.GetDirectoryName(filePath) ?? throw new InvalidOperationException(
						"Unable to get ETABS folder"),
					Path.GetFileNameWithoutExtension(filePath) + $"-{DateTime.Now:yy-MM-dd_HH-mm-ss}" +
					Path.GetExtension(filePath));
				// Overwrite is on, so two backups in the same second leave only the later copy;
				// any failure is caught and returns false.
				File.Copy(filePath, backupFilePath, true);
			}
			catch
			{
				return false;
			}

			return true;
		}

		private static int GetLatestInstalledVersion()
		{
			// If the CSi folder itself is missing, this throws DirectoryNotFoundException, which
			// callers turn into the manual-registration result.
			var directories = Directory.GetDirectories(
				Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
					CSiSettingsDir), "ETABS *");
			// Dropping "ETABS " turns "ETABS 22" into 22, while a folder such as "ETABS Beta"
			// gives -1 and is filtered out; with no usable folder the version falls back to 24.
			return directories.Select(f => int.TryParse(Path.GetFileName(f).Substring(AppName.Length + 1), out var p) ? p : -1)
				.Where(x => x > 0)
				.DefaultIfEmpty(24)
				.Max();
		}

		private static RegisterResult GetRegisterManuallyResult(bool isRegistration = true)
		{
			// The prefix completes the words "Registration"/"Register" or
			// "Unregistration"/"Unregister" in the message.
			var s = isRegistration ? "R" : "Unr";
			return RegisterResult.Failed($"{s}egistration of Idea - ETABS plugin failed. " +
			                             $"{s}egister plugin manually, please.\r\n" +
			                             $"Plugin location: {{PrideZa install folder}}\\IdeaETABSPlugin.exe");
		}

		/// <summary>
		/// Separate exceptions for a missing folder and a missing file let callers pick the manual
		/// result rather than the general failure.
		/// </summary>
		private static string GetSettingsFilePath()
		{
			var version = GetLatestInstalledVersion();
			// Version 22 gives the folder "Computers and Structures\ETABS 22" and the file name
			// "ETABSv22.settings".
			var folder = string.Format(SettingsFileDir, version);
			var settingsDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), folder);
			if (!Directory.Exists(settingsDirectory))
			{
				throw new DirectoryNotFoundException("Cannot find ETABS application folder.\r\n" + settingsDirectory);
			}

			var settingsFileName = string.Format(SettingsFileName, version);
			var settingsFilePath = Path.Combine(settingsDirectory, settingsFileName);
			if (!File.Exists(settingsFilePath))
			{
				throw new FileNotFoundException(
					"Cannot find ETABS application settings file.\r\n" + settingsFilePath);
			}

			return settingsFilePath;
		}
	}
}
