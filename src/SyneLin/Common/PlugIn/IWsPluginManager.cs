/*
 * Contract for a manager that registers modules and type-to-factory providers and creates plug-ins
 * for a project. It releases plug-ins singly or all at once, saves temporary data and refreshes
 * plug-in visibility.
 */
using System;
using System.Collections.Generic;
using SyneLin.WsBase;

namespace SyneLin.Common.PlugIn;

public interface IWsPluginManager
{
    IEnumerable<IPlugIn> Plugins { get; }
    IEnumerable<IPluginModule> PluginModules { get; }

    void CreatePlugins(IProjectInfo projectInfo);

    void ReleasePlugin(IPlugIn plugin);

    void ReleasePlugins();

    void RegisterModule(IPluginModule module);

    /// <summary>
    /// The factory receives the registered Type and returns the IPlugIn built for it.
    /// </summary>
    void Add(Type type, Func<Type, IPlugIn> pluginProvider);

    void SaveTempData(System.Action calback);

    void RefreshVisibilityPlugins();
}
