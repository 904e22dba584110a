namespace PrideZa.CheckbotPlugin.Models;

/// <summary>
/// An event the host sends to a plugin.
/// </summary>
public abstract class Event
{
}
