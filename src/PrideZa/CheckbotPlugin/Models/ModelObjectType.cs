namespace PrideZa.CheckbotPlugin.Models;

public enum ModelObjectType
{
    ConnectionPoint
}
