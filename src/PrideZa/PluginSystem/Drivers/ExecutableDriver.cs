namespace PrideZa.PluginSystem.Drivers;

/// <summary>
/// Starts a plugin that is an executable file.
/// </summary>
internal class ExecutableDriver : IPluginDriver
{
    public IPluginInstance Start(PluginStartInfo pluginStartInfo)
        => new ProcessPluginInstance(pluginStartInfo.DriverDescriptor.Path, string.Empty, pluginStartInfo);
}
