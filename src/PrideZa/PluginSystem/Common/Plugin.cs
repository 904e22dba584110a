using PrideZa.PluginSystem.PluginList.Descriptors;

namespace PrideZa.PluginSystem.Common;

/// <summary>
/// Immutable state of one plugin; the With methods return changed copies.
/// </summary>
public sealed class Plugin
{
    public PluginDescriptor Descriptor { get; }
    public PluginStatus Status { get; }
    public PluginInfo? Info { get; }

    public Plugin(PluginDescriptor descriptor) : this(descriptor, PluginStatus.Stopped, null)
    {
    }

    private Plugin(PluginDescriptor descriptor, PluginStatus status, PluginInfo? info)
    {
        Descriptor = descriptor;
        Status = status;
        Info = info;
    }

    public Plugin WithStatus(PluginStatus status) => new(Descriptor, status, Info);

    public Plugin WithInfo(PluginInfo info) => new(Descriptor, Status, info);
}
