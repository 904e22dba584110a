namespace PrideZa.PluginSystem.Common;

public enum PluginStatus
{
    Stopped,
    Starting,
    Started
}
