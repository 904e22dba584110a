/*
 * Hands out the server-side services a plugin can call: application, events, key-value storage,
 * plugins and projects.
 */
using PrideZa.PluginSystem.In.ServerServices;
using PrideZa.PluginSystem.Managers;
using PrideZa.PluginSystem.Tools;

namespace PrideZa.PluginSystem;

public interface IServerServiceProvider
{
    IServerApplicationService GetApplicationService();
    IServerEventService GetEventService();
    IServerKeyValueStorage GetKeyValueStorage();
    IServerPluginService GetPluginService();
    IServerProjectService GetProjectService();
}
