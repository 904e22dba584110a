/*
 * Converts between PluginAction types and the Event types sent to plugins, with one overload per
 * pair. Two further overloads dispatch on the runtime type to pick the right pair. PluginActions
 * uses the action-to-event direction.
 */
using System;
using PrideZa.CheckbotPlugin.Models;
using PrideZa.PluginSystem.UseCases;

namespace PrideZa.PluginSystem.Tools;

internal static class Mapper
{
    public static EventOpenCheckApplication Map(ActionOpenCheckApplication source)
        => new EventOpenCheckApplication(source.ModelObject);

    public static ActionOpenCheckApplication Map(EventOpenCheckApplication source)
        => new ActionOpenCheckApplication(source.ModelObject);

    public static EventCustomButtonClicked Map(ActionCustomButtonClicked source)
        => new EventCustomButtonClicked(source.ButtonName);

    public static ActionCustomButtonClicked Map(EventCustomButtonClicked source)
        => new ActionCustomButtonClicked(source.ButtonName);

    /// <summary>
    /// A stop carries no data, so each direction builds an empty instance.
    /// </summary>
    public static EventPluginStop Map(ActionPluginStop e)
        => new();

    public static ActionPluginStop Map(EventPluginStop e)
        => new();

    public static Event Map(PluginAction source)
    {
        if (source is ActionOpenCheckApplication openCheckApplication)
            return Map(openCheckApplication);

        if (source is ActionCustomButtonClicked customButtonClicked)
            return Map(customButtonClicked);

        if (source is ActionPluginStop pluginStop)
            return Map(pluginStop);

        // Reached for any action subtype other than the three checked above.
        throw new NotSupportedException();
    }

    public static PluginAction Map(Event source)
    {
        if (source is EventCustomButtonClicked customButtonClicked)
            return Map(customButtonClicked);

        if (source is EventOpenCheckApplication openCheckApplication)
            return Map(openCheckApplication);

        // The event-to-action direction handles only button clicks and open-check requests; an
        // EventPluginStop, or any other event, ends here.
        throw new NotSupportedException();
    }
}
