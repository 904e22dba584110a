namespace PrideZa.CheckbotPlugin.Models;

/// <summary>
/// One application setting, as given to a plugin.
/// </summary>
public record SettingsValue(string Key, string Value);
