/*
 * Launches a plugin process through the IPluginDriver. It builds start info from the plugin's
 * driver descriptor, the configured port and the process's session id. It then returns a copy of
 * the process that carries the started instance, leaving the input process unchanged.
 */
using PrideZa.PluginSystem.Drivers;
using PrideZa.PluginSystem.PluginList.Descriptors;

namespace PrideZa.PluginSystem.Tools;

internal class PluginStarter
{
    private readonly IPluginDriver _pluginDriver;
    private readonly Config _config;

    public PluginStarter(IPluginDriver pluginDriver, Config config)
    {
        _pluginDriver = pluginDriver;
        _config = config;
    }

    public PluginProcess Start(PluginProcess pluginProcess)
    {
        return StartPluginProcess(pluginProcess);
    }

    private PluginProcess StartPluginProcess(PluginProcess pluginProcess)
    {
        var instance = StartPlugin(pluginProcess.Plugin.Descriptor.DriverDescriptor, pluginProcess.SessionId);
        return pluginProcess.WithInstance(instance);
    }

    private IPluginInstance StartPlugin(PluginDriverDescriptor driverDescriptor, string communicationId)
    {
        PluginStartInfo startInfo = new(driverDescriptor, _config.Port, communicationId);
        return _pluginDriver.Start(startInfo);
    }
}
