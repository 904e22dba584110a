namespace PrideZa.PluginSystem.PluginList.Descriptors;

/// <summary>
/// A plugin that is an executable file.
/// </summary>
public record ExecutableDriverDescriptor(string Path) : PluginDriverDescriptor(Path);
