namespace PrideZa.PluginSystem.PluginList.Descriptors;

/// <summary>
/// A button a plugin adds; Image is a file path or "$base64," followed by the image data.
/// </summary>
public record ActionButtonDescriptor(string Name, string Image, string? Text, string? Tooltip);
