namespace PrideZa.PluginSystem.PluginList.Descriptors;

/// <summary>
/// A plugin that is a .NET assembly run by the dotnet host.
/// </summary>
public record DotNetRunnerDriverDescriptor(string Path) : PluginDriverDescriptor(Path);
