namespace PrideZa.CheckbotPlugin.Models;

/// <summary>
/// Options of a model export asked for by a plugin.
/// </summary>
public class ModelExportOptions
{
}
