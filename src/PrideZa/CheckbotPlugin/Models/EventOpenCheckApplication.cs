namespace PrideZa.CheckbotPlugin.Models;

public sealed class EventOpenCheckApplication : Event
{
    public ModelObject ModelObject { get; }

    public EventOpenCheckApplication(ModelObject modelObject)
    {
        ModelObject = modelObject;
    }
}
