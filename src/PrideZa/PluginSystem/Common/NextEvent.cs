using PrideZa.CheckbotPlugin.Models;

namespace PrideZa.PluginSystem.Common;

/// <summary>
/// The next event waiting for a plugin.
/// </summary>
public class NextEvent
{
    public Event Event { get; }

    public NextEvent(Event evt)
    {
        Event = evt;
    }
}
