/*
 * Turns a sequence of button descriptors into buttons by calling GetActionButton on each one in
 * turn. A null sequence gives an empty list. Buttons keep the descriptors' order, because each one
 * is awaited before the next starts.
 */
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.PluginList.Descriptors;
using LanguageExt;
using LanguageExt.UnsafeValueAccess;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrideZa.PluginSystem.UseCase;

public static class PluginActionButtonsExtension
{
    public static async Task<List<PluginActionButton>> GetActionButton(this IPluginActionButtons pluginActionButtons,
        IEnumerable<ActionButtonDescriptor>? descriptors)
    {
        List<PluginActionButton> result = new List<PluginActionButton>();

        if (descriptors is null)
            return result;

        foreach (var descriptor in descriptors)
            result.Add(await pluginActionButtons.GetActionButton(descriptor));

        return result;
    }
}
