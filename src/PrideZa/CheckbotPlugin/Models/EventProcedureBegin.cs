namespace PrideZa.CheckbotPlugin.Models;

public sealed class EventProcedureBegin : Event
{
}
