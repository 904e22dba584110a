/*
 * Builds one Autofac container for the plugin system and hands out its services. The constructor
 * takes the port and three consumer-implemented services. It registers them alongside the internal
 * managers, drivers, adapters and use cases, and builds the container once; each getter then
 * resolves from it. The three managers and the two action services are single instances. As a
 * result, every adapter, repository and state object resolved later shares the same StateManager,
 * EventManager and ActivityManager.
 */
using System.Collections.Concurrent;
using Autofac;
using PrideZa.PluginSystem.Drivers;
using PrideZa.PluginSystem.In.ServerServices;
using PrideZa.PluginSystem.Managers;
using PrideZa.PluginSystem.Out;
using PrideZa.PluginSystem.PluginServices;
using PrideZa.PluginSystem.ServerServices;
using PrideZa.PluginSystem.Tools;
using PrideZa.PluginSystem.UseCase;
using PrideZa.PluginSystem.UseCases;

namespace PrideZa.PluginSystem;

public class PluginSystemContainer : IServerServiceProvider
{
    private readonly IContainer _container;

    public PluginSystemContainer(int port,
        IPluginProjectService pluginProjectService,
        IPluginApplicationService pluginApplicationService,
        IPluginKeyValueStorage pluginKeyValueStorage)
    {
        var containerBuilder = new ContainerBuilder();

        // The port is wrapped in Config so PluginStarter can receive it through its constructor.
        containerBuilder.RegisterInstance<Config>(new(port));
        containerBuilder.RegisterType<ActivityManager>().SingleInstance();
        containerBuilder.RegisterType<EventManager>().SingleInstance();
        containerBuilder.RegisterType<StateManager>().SingleInstance();

        containerBuilder.RegisterType<PluginActions>().As<IPluginActions>().SingleInstance();
        containerBuilder.RegisterType<PluginActionButtonsService>().As<IPluginActionButtons>().SingleInstance();
        // This type is registered without a lifetime, so Autofac creates a new instance on each
        // resolve. The same holds for the drivers, adapters, repository and state registrations
        // below.
        containerBuilder.RegisterType<PluginStarter>();

        containerBuilder.RegisterType<ExecutableDriver>();

        containerBuilder.RegisterType<DotNetRunnerDriver>();
        // Any code asking for IPluginDriver receives the dispatcher; the two concrete drivers are
        // registered as themselves.
        containerBuilder.RegisterType<PluginDriverDispatcher>().As<IPluginDriver>();

        containerBuilder.RegisterType<ApplicationServiceAdapter>().As<IServerApplicationService>();

        containerBuilder.RegisterType<KeyValueStorageAdapter>().As<IServerKeyValueStorage>();

        containerBuilder.RegisterType<ProjectServiceAdapter>().As<IServerProjectService>();

        containerBuilder.RegisterType<ServerEventService>().As<IServerEventService>();
        containerBuilder.RegisterType<ServerPluginService>().As<IServerPluginService>();

        containerBuilder.RegisterType<PluginRepository>().As<IPluginRepository>();
        containerBuilder.RegisterType<PluginState>().As<IPluginState>();

        // default types

        containerBuilder.RegisterType<PluginRepository>().As<IPluginRepository>();
        containerBuilder.RegisterType<PluginState>().As<IPluginState>();

        // consumer provided services

        containerBuilder.RegisterInstance(pluginProjectService);
        containerBuilder.RegisterInstance(pluginApplicationService);
        containerBuilder.RegisterInstance(pluginKeyValueStorage);

        _container = containerBuilder.Build();
    }

    /// <summary>
    /// Each call resolves anew, so the adapters are fresh objects while the managers behind them
    /// stay shared.
    /// </summary>
    public IServerApplicationService GetApplicationService() => _container.Resolve<IServerApplicationService>();

    public IServerEventService GetEventService() => _container.Resolve<IServerEventService>();

    public IServerKeyValueStorage GetKeyValueStorage() => _container.Resolve<IServerKeyValueStorage>();

    public IServerPluginService GetPluginService() => _container.Resolve<IServerPluginService>();

    public IServerProjectService GetProjectService() => _container.Resolve<IServerProjectService>();

    public IPluginRepository GetPluginRepository() => _container.Resolve<IPluginRepository>();

    public IPluginState GetPluginState() => _container.Resolve<IPluginState>();

    public IPluginActions GetPluginActions() => _container.Resolve<IPluginActions>();

    public IPluginActionButtons GetPluginActionButtons() => _container.Resolve<IPluginActionButtons>();
}
