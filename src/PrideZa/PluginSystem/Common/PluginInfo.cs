namespace PrideZa.PluginSystem.Common;

/// <summary>
/// What a plugin tells about itself in its hello.
/// </summary>
public record PluginInfo(string DisplayName, string Description, string Author, string Version);
