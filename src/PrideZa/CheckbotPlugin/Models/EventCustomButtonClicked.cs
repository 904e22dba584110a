namespace PrideZa.CheckbotPlugin.Models;

public sealed class EventCustomButtonClicked : Event
{
    public string ButtonName { get; }

    public EventCustomButtonClicked(string buttonName)
    {
        ButtonName = buttonName;
    }
}
