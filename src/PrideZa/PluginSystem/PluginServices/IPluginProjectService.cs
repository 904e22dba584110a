/*
 * Project operations the consumer implements per plugin. The first four match
 * IServerProjectService and are reached through ProjectServiceAdapter. LoadProject has no
 * session-id counterpart in the server interface.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyneLin.OpenModel;
using PrideZa.CheckbotPlugin.Models;

namespace PrideZa.PluginSystem.PluginServices;

/// <summary>
/// Defines project-related functions of PrideZa. 
/// </summary>
public interface IPluginProjectService
{
    Task<OpenModelContainer?> GetObjects(Common.Plugin plugin, List<ModelObject> objects, ModelExportOptions options);

    Task<IReadOnlyCollection<ModelObject>> ListObjects(Common.Plugin plugin);

    Task<ProjectInfo?> GetInfo(Common.Plugin plugin);

    Task<OpenModelContainer?> GetModel(Common.Plugin plugin, ModelExportOptions options);

    Task LoadProject(Common.Plugin plugin);
}
