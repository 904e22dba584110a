/*
 * Immutable name, tooltip and text, stored exactly as given, without checks.
 */
namespace PrideZa.PluginSystem.UI;

public class PluginCustomAction
{
    public string Name { get; }

    public string Tooltip { get; }
    
    public string Text { get; }

    public PluginCustomAction(string name, string tooltip, string text)
    {
        Name = name;
        Tooltip = tooltip;
        Text = text;
    }
}
