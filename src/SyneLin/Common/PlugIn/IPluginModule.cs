/*
 * Contract for a module that creates plug-ins for a project through a manager.
 */
using SyneLin.WsBase;

namespace SyneLin.Common.PlugIn;

public interface IPluginModule
    {
        void CreatePluginsForProject(IProjectInfo projectInfo, IWsPluginManager pluginManager);
    }
