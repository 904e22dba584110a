namespace PrideZa.PluginSystem.PluginList.Descriptors;

/// <summary>
/// How a plugin process is started; each kind has its own driver.
/// </summary>
public abstract record PluginDriverDescriptor(string Path);
