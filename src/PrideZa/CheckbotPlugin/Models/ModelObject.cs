namespace PrideZa.CheckbotPlugin.Models;

/// <summary>
/// An object of the host's model, named by its type and id.
/// </summary>
public record ModelObject(ModelObjectType Type, int Id);
