/*
 * Immutable data for a plugin's buttons: each button has a name, image bytes and optional text and
 * tooltip, and a plugin's button set is one Open button plus a list of custom actions.
 */
using System.Collections.Generic;

namespace PrideZa.PluginSystem.Common;

public sealed class PluginActionButton
{
    public string Name { get; }
    public byte[] Image { get; }
    public string? Text { get; }
    public string? Tooltip { get; }

    public PluginActionButton(string name, byte[] image, string? text, string? tooltip)
    {
        Name = name;
        Image = image;
        Text = text;
        Tooltip = tooltip;
    }
}

public sealed class PluginActionButtons
{
    public PluginActionButton Open { get; }
    public IReadOnlyList<PluginActionButton> CustomActions { get; }

    public PluginActionButtons(PluginActionButton open, IReadOnlyList<PluginActionButton> customActions)
    {
        Open = open;
        CustomActions = customActions;
    }
}
