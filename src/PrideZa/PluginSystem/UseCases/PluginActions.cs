/*
 * Defines the actions that can be sent to plugins and delivers them. Send resolves a descriptor
 * through StateManager.EnsureRunning and then notifies that plugin. Broadcast sends a broadcast
 * action to every plugin StateManager lists as running, all at once. Delivery converts each action
 * with Mapper into an event for EventManager, announcing a procedure start first for open-check
 * requests.
 */
using PrideZa.CheckbotPlugin.Models;
using PrideZa.PluginSystem.Managers;
using PrideZa.PluginSystem.PluginList.Descriptors;
using PrideZa.PluginSystem.PluginServices;
using PrideZa.PluginSystem.Tools;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace PrideZa.PluginSystem.UseCases;

public abstract class PluginAction
{
    protected PluginAction()
    {
    }
}

/// <summary>
/// Only subclasses of this type can go to Broadcast; ActionPluginStop is one of them.
/// </summary>
public abstract class PluginBroadcastAction : PluginAction
{
    protected PluginBroadcastAction()
    {
    }
}

public sealed class ActionPluginStop : PluginBroadcastAction
{
}

public sealed class ActionOpenCheckApplication : PluginAction
{
    public ModelObject ModelObject { get; }

    public ActionOpenCheckApplication(ModelObject modelObject)
    {
        ModelObject = modelObject;
    }
}

public sealed class ActionCustomButtonClicked : PluginAction
{
    public string ButtonName { get; }

    public ActionCustomButtonClicked(string buttonName)
    {
        ButtonName = buttonName;
    }
}

internal class PluginActions : IPluginActions
{
    private readonly StateManager _stateManager;
    private readonly EventManager _eventManager;
    private readonly ActivityManager _activityManager;

    public PluginActions(StateManager stateManager, EventManager eventManager, ActivityManager activityManager)
    {
        _stateManager = stateManager;
        _eventManager = eventManager;
        _activityManager = activityManager;
    }

    public async Task Send(PluginDescriptor pluginDescriptor, PluginAction action,
        CancellationToken cancellationToken = default)
    {
        var plugin = await _stateManager.EnsureRunning(pluginDescriptor, cancellationToken);
        await Send(plugin, action);
    }

    public Task Broadcast(PluginBroadcastAction action, CancellationToken cancellationToken = default)
    {
        // Task.WhenAll completes once every send has finished and then surfaces any failures.
        return Task.WhenAll(_stateManager.GetRunningPlugins().Select(x => Send(x, action)));
    }

    private async Task Send(Common.Plugin plugin, PluginAction action)
    {
        // For open-check requests, the activity and the procedure-begin event go out before the
        // open-check event, so listeners see the procedure start first.
        if (action is ActionOpenCheckApplication)
        {
            await _activityManager.Notify(plugin, new ProcedureBeginActivity());
           await  _eventManager.Notify(plugin, new EventProcedureBegin());
        }
        
        await _eventManager.Notify(plugin, Mapper.Map(action));
    }
}
