/*
 * Checks for, adds and removes one plugin entry in the host application's per-user settings file
 * by implementing the four overrides of LinkPluginInstallerBase. IsRegistered, Register and
 * Unregister each find the settings file of the newest installed version under the local
 * application data folder. They load it into a CSiSettingsManager and look up the entry by its
 * fixed name. Register and Unregister also call IsRegistered, which loads the file a second time,
 * and they copy the file to a timestamped backup before saving. A missing folder or file makes the
 * call fail with a request to register manually.
 */
using PrideZa.Diagnostics;
using PrideZa.LinkPluginInstaller;
using System;
using System.IO;
using System.Linq;

namespace CSiLinkPluginInstaller;

internal class CSiLinkPluginInstaller : LinkPluginInstallerBase
{
    public CSiLinkPluginInstaller()
    {
    }

    private const string AppName = "SAP2000";
    private const string ObjectString = "CSI.SAP2000.API.SapObject";
    private const string CSiSettingsDir = "Computers and Structures";
    /// <summary>
    /// The doubled braces inside the interpolated string leave a literal {0} placeholder, which
    /// GetSettingsFilePath fills later with the version number through string.Format.
    /// </summary>
    private static readonly string SettingsFileDir = $@"{CSiSettingsDir}\SAP2000 {{0}}";
    private static readonly string SettingsFileName = "SAP2000v{0}.settings";

    private static readonly IIdeaLogger logger =
        IdeaDiagnostics.GetLogger("SAP2000linkplugininstaller".ToLower(), LoggerCreationOptions.Default);

    protected override bool IsApplicationInstalled()
    {
        logger.LogInformation("IsApplicationInstalled starting");

        try
        {
            // With throwOnError set, an unregistered ProgID throws instead of returning null, so
            // the catch below reports the application as not installed.
            Type type = Type.GetTypeFromProgID("SAP2000v1.Helper", throwOnError: true)
                ?? throw new NullReferenceException("Unable to get SAP2000 type.");
            var helper = (SAP2000v1.cHelper)Activator.CreateInstance(type)
                ?? throw new NullReferenceException("Unable to create instance of SAP2000 helper");
            // The returned object is discarded; the result depends only on whether this call
            // throws, and any exception on the way yields false.
            helper.GetObject(ObjectString);
            logger.LogInformation("{AppName} is installed", AppName);
            return true;
        }
        catch (Exception)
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

            string settingsFilePath = GetSettingsFilePath();
            var sm = new CSiSettingsManager(logger, settingsFilePath, AppName);
            PlugIn? idea = sm.GetIdeaPlugin();
            var registered = false;

            if (idea != null)
            {
                // The entry counts as registered only when its stored path lies under
                // IdeaDirectory, checked by a case-sensitive prefix match; an entry pointing
                // anywhere else gives false.
                registered = idea.Path.StartsWith(IdeaDirectory);
            }

            logger.LogInformation("{AppName} is registered {registered}", AppName, registered);
            return registered;
        }
        catch (DirectoryNotFoundException e)
        {
            logger.LogDebug("IsRegistered", e);
        }
        catch (FileNotFoundException e)
        {
            logger.LogDebug("IsRegistered", e);
        }
        catch (Exception e)
        {
            logger.LogWarning("IsRegistered failed.", e);
        }

        return false;
    }

    protected override RegisterResult Register()
    {
        try
        {
            string settingsFilePath = GetSettingsFilePath();
            var sm = new CSiSettingsManager(logger, settingsFilePath, AppName);
            PlugIn? idea = sm.GetIdeaPlugin();

            // IsRegistered reloads the settings from disk, so this check reads the file twice; an
            // existing entry that is already registered leaves the file untouched.
            if (idea == null || !IsRegistered())
            {
                // An entry with the right name but a path outside IdeaDirectory is removed first,
                // so the list ends up with one entry of that name rather than two.
                if (idea != null)
                {
                    sm.RemovePlugin(idea);
                }

                string ideaPluginName = sm.IdeaPluginName;
                // With appName "SAP2000" the file becomes
                // IdeaDirectory\IdeaSAP2000v1PluginWrapper.dll.
                string path = Path.Combine(IdeaDirectory, ideaPluginName + ".dll");
                // When Version is null, both numbers render as empty, leaving only the dot after
                // the prefix.
                string text = $"PrideZa Checkbot {Version?.Major}.{Version?.Minor}";
                var ideaPlugin = new PlugIn(ideaPluginName, path, text);

                sm.AddPlugin(ideaPlugin);
                logger.LogInformation("Register new plugin " + ideaPluginName + ": " + path);

                // The backup is taken before Save, so it holds the file as it was before this
                // change; its success is not checked.
                CreateBackup(settingsFilePath);
                sm.Save();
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
            // A missing settings folder or file does not count as a hard error; the user gets the
            // manual-registration message instead.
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
            return RegisterResult.Failed($"Registration of Idea - SAP2000 plugin failed.\r\n{e.Message}");
        }
    }

    protected override RegisterResult Unregister()
    {
        try
        {
            string settingsFilePath = GetSettingsFilePath();
            var sm = new CSiSettingsManager(logger, settingsFilePath, AppName);
            PlugIn? idea = sm.GetIdeaPlugin();

            if (idea != null && IsRegistered())
            {
                sm.RemovePlugin(idea);

                CreateBackup(settingsFilePath);
                sm.Save();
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
            return RegisterResult.Failed($"Unregistration of Idea - SAP2000 plugin failed.\r\n{e.Message}");
        }
    }

    private static bool CreateBackup(string filePath)
    {
        try
        {
            // For SAP2000v25.settings this yields SAP2000v25-yy-MM-dd_HH-mm-ss.settings in the
            // same folder, filled from local time.
            var savePath = Path.Combine(
                Path.GetDirectoryName(filePath) ?? throw new InvalidOperationException("Unable to get SAP2000 folder"),
                Path.GetFileNameWithoutExtension(filePath) + $"-{DateTime.Now:yy-MM-dd_HH-mm-ss}" +
                Path.GetExtension(filePath));

            // Overwriting is allowed, so two backups within the same second keep only the later
            // copy.
            File.Copy(filePath, savePath, true);
        }
        catch
        {
            return false;
        }

        return true;
    }

    private static int GetLatestInstalledVersion()
    {
        var installedVersions = Directory
            .GetDirectories(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                CSiSettingsDir), "SAP2000 *")
            .Select(f =>
            {
                // The part after "SAP2000 " is parsed, so "SAP2000 23" gives 23 and "SAP2000 beta"
                // gives -1, which the Where below drops.
                return int.TryParse(Path.GetFileName(f).Substring(AppName.Length + 1), out int version) ? version : -1;
            })
            .Where(x => x > 0);

        // Folders 23 and 25 give 25; with no numbered folder the result falls back to 24. A
        // missing parent folder makes GetDirectories throw DirectoryNotFoundException, which the
        // callers catch.
        return installedVersions.DefaultIfEmpty(24).Max();
    }

    private static RegisterResult GetRegisterManuallyResult(bool isRegistration = true)
    {
        // The prefix completes the word, giving "Registration" or "Unregistration" in both places
        // of the message.
        string action = isRegistration ? "R" : "Unr";

        return RegisterResult.Failed(
            $"{action}egistration of Idea - SAP2000 plugin failed. {action}egister plugin manually, please.\r\nPlugin location: {{PrideZa install folder}}\\IdeaSAP2000Plugin.exe");
    }

    private static string GetSettingsFilePath()
    {
        int version = GetLatestInstalledVersion();
        // For version 25 this gives "Computers and Structures\SAP2000 25", and the file name below
        // becomes SAP2000v25.settings.
        string dirPart = string.Format(SettingsFileDir, version);
        string settingsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), dirPart);

        // Both checks throw the specific exception types that the callers treat as a request to
        // register manually.
        if (!Directory.Exists(settingsDir))
        {
            throw new DirectoryNotFoundException("Cannot find SAP2000 application folder.\r\n" + settingsDir);
        }

        string fileName = string.Format(SettingsFileName, version);
        string settingsPath = Path.Combine(settingsDir, fileName);

        if (!File.Exists(settingsPath))
        {
            throw new FileNotFoundException("Cannot find SAP2000 application settings file.\r\n" + settingsPath);
        }

        return settingsPath;
    }
}
