/*
 * Implements the session-addressed IServerProjectService over the consumer-supplied
 * IPluginProjectService. Each method checks its session id with Ensure.NotEmpty and maps it to a
 * plugin through the shared StateManager. It then forwards the remaining arguments and returns the
 * consumer's task directly.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyneLin.OpenModel;
using PrideZa.CheckbotPlugin.Common;
using PrideZa.CheckbotPlugin.Models;
using PrideZa.PluginSystem.In.ServerServices;
using PrideZa.PluginSystem.Managers;
using PrideZa.PluginSystem.PluginServices;

namespace PrideZa.PluginSystem.PluginServices;

internal class ProjectServiceAdapter : IServerProjectService
{
    private readonly IPluginProjectService _pluginProjectService;
    private readonly StateManager _stateManager;

    public ProjectServiceAdapter(IPluginProjectService pluginProjectService, StateManager stateManager)
    {
        _pluginProjectService = pluginProjectService;
        _stateManager = stateManager;
    }

    public Task<ProjectInfo?> GetInfo(string sessionId)
    {
        Ensure.NotEmpty(sessionId, nameof(sessionId));
        return _pluginProjectService.GetInfo(_stateManager.GetBySessionId(sessionId));
        }

        public Task<OpenModelContainer?> GetModel(string sessionId, ModelExportOptions options)
        {
            Ensure.NotEmpty(sessionId, nameof(sessionId));
        // GetModel exports the whole model, so unlike GetObjects it needs only the session id and
        // options.
        return _pluginProjectService.GetModel(_stateManager.GetBySessionId(sessionId), options);
    }

    public Task<OpenModelContainer?> GetObjects(string sessionId, List<ModelObject> objects, ModelExportOptions options)
    {
        Ensure.NotEmpty(sessionId, nameof(sessionId));
        // GetObjects is the only method here that also puts an argument other than the session id
        // through Ensure, in this case the object list.
        Ensure.NotEmpty(objects, nameof(objects));

        return _pluginProjectService.GetObjects(_stateManager.GetBySessionId(sessionId), objects, options);
    }

    public Task<IReadOnlyCollection<ModelObject>> ListObjects(string sessionId)
    {
        Ensure.NotEmpty(sessionId, nameof(sessionId));

        return _pluginProjectService.ListObjects(_stateManager.GetBySessionId(sessionId));
    }
}
