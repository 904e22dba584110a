using System;
using PrideZa.PluginSystem.PluginList.Descriptors;

namespace PrideZa.PluginSystem.Drivers;

/// <summary>
/// Hands the start to the driver of the descriptor's kind.
/// </summary>
internal class PluginDriverDispatcher : IPluginDriver
{
    private readonly ExecutableDriver _executableDriver;
    private readonly DotNetRunnerDriver _dotNetRunnerDriver;

    public PluginDriverDispatcher(ExecutableDriver executableDriver, DotNetRunnerDriver dotNetRunnerDriver)
    {
        _executableDriver = executableDriver;
        _dotNetRunnerDriver = dotNetRunnerDriver;
    }

    public IPluginInstance Start(PluginStartInfo pluginStartInfo) => pluginStartInfo.DriverDescriptor switch
    {
        ExecutableDriverDescriptor => _executableDriver.Start(pluginStartInfo),
        DotNetRunnerDriverDescriptor => _dotNetRunnerDriver.Start(pluginStartInfo),
        _ => throw new NotSupportedException()
    };
}
