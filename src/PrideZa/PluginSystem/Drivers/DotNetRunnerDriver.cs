namespace PrideZa.PluginSystem.Drivers;

/// <summary>
/// Starts a plugin assembly with the dotnet host.
/// </summary>
internal class DotNetRunnerDriver : IPluginDriver
{
    public IPluginInstance Start(PluginStartInfo pluginStartInfo)
        => new ProcessPluginInstance("dotnet", $"\"{pluginStartInfo.DriverDescriptor.Path}\"", pluginStartInfo);
}
