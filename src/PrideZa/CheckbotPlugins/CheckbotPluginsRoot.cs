/*
 * Builds the plugin system for the application. A loopback port is chosen first. A
 * PluginSystemContainer is wired with that port, an event-aggregator application service and the
 * store-backed key-value adapter. A plugin list and the container's plugin state, actions and
 * action buttons are registered in an Autofac container, and a gRPC server object is created for
 * the same port. The constructor then blocks until every descriptor from the plugin list has been
 * added to the plugin repository. The public properties resolve the registered instances from the
 * Autofac container on each access.
 */
using Autofac;
using PrideZa.PluginSystem;
using PrideZa.PluginSystem.Grpc;
using PrideZa.PluginSystem.Out;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using PrideZa.PluginSystem.PluginList;
using PrideZa.PluginSystem.PluginList.Descriptors;
using PrideZa.PluginSystem.PluginServices;
using PrideZa.PluginSystem.Services.ApplicationService;
using PrideZa.PluginSystem.UseCase;
using PrideZa.PluginSystem.UseCases;
using PrideZa.Store.States;
using Prism.Events;
using Redux;

namespace PrideZa.CheckbotPlugins
{
    public class CheckbotPluginsRoot
    {
        private readonly IContainer _container;
        /// <summary>
        /// Resolves from _container, so it only works once the constructor has built the container.
        /// </summary>
        public PluginList PluginList => _container.Resolve<PluginList>();
        public IPluginState PluginState => _container.Resolve<IPluginState>();
        public IPluginActions PluginActions => _container.Resolve<IPluginActions>();
        public IPluginActionButtons PluginActionButtons => _container.Resolve<IPluginActionButtons>();

        /// <summary>
        /// Lets the operating system pick the port and passes it to the internal constructor.
        /// </summary>
        public CheckbotPluginsRoot(IStore<State> store, IPluginProjectService pluginProjectService, IEventAggregator eventAggregator)
            : this(GetFreePort(), store, pluginProjectService, eventAggregator)
        {
        }

        internal CheckbotPluginsRoot(int port, IStore<State> store, IPluginProjectService pluginProjectService, IEventAggregator eventAggregator)
        {
            ApplicationService applicationService = new ApplicationService(eventAggregator);
            KVStorageAdapter keyValueStorage = new KVStorageAdapter(store);

            PluginSystemContainer pluginContainer =
                new PluginSystemContainer(port, pluginProjectService, applicationService, keyValueStorage);

            var builder = new ContainerBuilder();
            // The list is registered as a ready instance, so each resolve returns this same
            // object.
            builder.RegisterInstance(PluginList.Create());
            builder.RegisterInstance(pluginContainer.GetPluginState());
            builder.RegisterInstance(pluginContainer.GetPluginActions());
            builder.RegisterInstance(pluginContainer.GetPluginActionButtons());
            _container = builder.Build();

            GrpcServer grpcServer = new GrpcServer(pluginContainer, port);

            // Must run after _container is built because PluginList resolves from it. The
            // constructor blocks here until all descriptors are added to the repository.
            LoadPlugins(PluginList, pluginContainer.GetPluginRepository()).GetAwaiter().GetResult();
        }

        private static async Task LoadPlugins(PluginList pluginList, IPluginRepository repository)
        {
            foreach (PluginDescriptor pluginDescriptor in await pluginList.GetAll())
            {
                repository.Add(pluginDescriptor);
            }
        }

        /// <summary>
        /// Binding to port 0 makes the operating system assign an unused loopback port. The number
        /// is read back before the socket is disposed.
        /// </summary>
        private static int GetFreePort()
        {
            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                socket.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)socket.LocalEndPoint).Port;
            }
        }

    }
}
