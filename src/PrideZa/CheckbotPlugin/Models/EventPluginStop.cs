namespace PrideZa.CheckbotPlugin.Models;

public sealed class EventPluginStop : Event
{
}
