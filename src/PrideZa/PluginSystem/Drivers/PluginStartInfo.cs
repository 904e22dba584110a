using PrideZa.PluginSystem.PluginList.Descriptors;

namespace PrideZa.PluginSystem.Drivers;

internal record PluginStartInfo(PluginDriverDescriptor DriverDescriptor, int Port, string SessionId);
