/*
 * Exposes a read-only list of PluginCustomAction entries.
 */
using System.Collections.Generic;

namespace PrideZa.PluginSystem.UI;

public interface IPluginCustomActions
{
    IReadOnlyList<PluginCustomAction> CustomActions { get; }
}
