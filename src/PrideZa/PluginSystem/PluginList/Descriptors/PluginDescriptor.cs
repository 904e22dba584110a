namespace PrideZa.PluginSystem.PluginList.Descriptors;

/// <summary>
/// Names a plugin and how to start it; a record, so equal descriptors key the same plugin.
/// </summary>
public record PluginDescriptor(string Name, PluginDriverDescriptor DriverDescriptor);
