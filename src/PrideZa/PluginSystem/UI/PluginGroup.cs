/*
 * Immutable group data: a display name, a flag for check plugins and the group's custom actions,
 * all stored exactly as passed to the constructor.
 */
using System.Collections.Generic;

namespace PrideZa.PluginSystem.UI;

public class PluginGroup
{
    public string DisplayName { get; }
    public bool IsCheckPlugin { get; }
    public IReadOnlyList<PluginCustomAction> CustomActions { get; }

    public PluginGroup(string displayName, bool isCheckPlugin, IReadOnlyList<PluginCustomAction> customActions)
    {
        DisplayName = displayName;
        IsCheckPlugin = isCheckPlugin;
        CustomActions = customActions;
    }
}
