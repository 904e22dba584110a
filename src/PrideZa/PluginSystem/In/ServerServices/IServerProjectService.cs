/*
 * Project queries addressed by plugin session id: listing model objects, exporting chosen objects
 * or the whole model with export options, and reading project info; ProjectServiceAdapter forwards
 * each one to IPluginProjectService.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyneLin.OpenModel;
using PrideZa.CheckbotPlugin.Models;

namespace PrideZa.PluginSystem.In.ServerServices;

/// <summary>
/// Defined project-related functions of PrideZa.
/// </summary>
public interface IServerProjectService
{
    Task<OpenModelContainer?> GetObjects(string sessionId, List<ModelObject> objects, ModelExportOptions options);

    Task<IReadOnlyCollection<ModelObject>> ListObjects(string sessionId);

    Task<ProjectInfo?> GetInfo(string sessionId);

    Task<OpenModelContainer?> GetModel(string sessionId, ModelExportOptions options);
}
