/*
 * Starts a plugin-hosting session for the Tekla Structures model that is open. GetClient lazily
 * creates one shared instance. StartPrideZa builds an Autofac container that wires the importers,
 * exporters, geometry, logging and the Tekla BIM application. It then registers one importer per
 * BIM interface type with the import dispatcher and starts the host without waiting for it. A
 * communication folder, built from the model's path and name, goes both into the container and
 * into the host's run call. The constructor is private, so callers must go through GetClient
 * before calling StartPrideZa.
 */
using App.Holders;
using Autofac;
using PrideZa.BimApi;
using PrideZa.BimImporter;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.Plugin;
using PrideZa.TeklaStructuresPlugin.BimApi;
using PrideZa.TeklaStructuresPlugin.Exporters;
using PrideZa.TeklaStructuresPlugin.Helpers;
using PrideZa.TeklaStructuresPlugin.Importers;
using PrideZa.TeklaStructuresPlugin.TeklaApiWrappers;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using TeklaStructuresModel = Tekla.Structures.Model;

namespace PrideZa.TeklaStructuresPlugin
{
    public sealed class RalleNix
    {
        /// <summary>
        /// The constructor is private, so GetClient is the only way to get an instance, and each
        /// instance reports Started before any host has run.
        /// </summary>
        private RalleNix() { PrideZaStatus = AppStatus.Started; }

        private static RalleNix instance;

        /// <summary>
        /// Created when the type is initialized, so it exists before any container is built;
        /// BuildContainer later registers this same object rather than creating a new logger.
        /// </summary>
        static readonly IIdeaLogger logger = IdeaLoggerFactory.Create(IdeaLoggerFactory.NamedPipeHoster);

        private IBIMPluginHosting PluginHostingAppHosting { get; set; }

        public AppStatus PrideZaStatus { get; set; }

        /// <summary>
        /// Holds the task returned by RunAsync; it stays null until StartPrideZa succeeds.
        /// </summary>
        public Task RunTask { get; set; }

        /// <summary>
        /// Gets the client to PrideZa
        /// Singelton
        /// </summary>
        public static RalleNix GetClient()
        {
            logger.LogDebug(Resource.Info_ClientRequest, null);
            // On first use the instance is created and registered with the logger as a shared
            // object; later calls return the same object without registering it again.
            if (instance == null)
            {
                instance = new RalleNix();
                logger.RegisterSharedObject(instance);
            }
            return instance;
        }

        private static IContainer BuildContainer(string applicationBIMArgs)
        {
            var builder = new ContainerBuilder();

            var importer = new Importer();
            builder.RegisterInstance(importer);
            // The same importer object is registered under its concrete type and under every
            // interface it implements, so resolving it either way gives one shared object.
            builder.RegisterInstance(importer).AsImplementedInterfaces();

            // No lifetime is set here, so Autofac's default creates a new instance for each
            // resolve; StartPrideZa resolves each of these once.
            builder.RegisterType<CrossSectionImporter>();
            builder.RegisterType<MaterialImporter>();
            builder.RegisterType<MemberImporter>();
            builder.RegisterType<NodeImporter>();
            builder.RegisterType<PlateImporter>();
            builder.RegisterType<WeldImporter>();
            builder.RegisterType<WorkPlaneImporter>();
            builder.RegisterType<CutImporter>();
            builder.RegisterType<BoltAssemblyImporter>();
            builder.RegisterType<BoltGridImporter>();
            builder.RegisterType<NegativePlateImporter>();
            builder.RegisterType<FoldedPlateImporter>();
            builder.RegisterType<ConnectionPointImporter>();
            builder.RegisterType<ConnectedMemberImporter>();


            var exporter = new Exporter();
            builder.RegisterInstance(exporter);
            builder.RegisterInstance(exporter).AsImplementedInterfaces();
            builder.RegisterType<GeneralConectionExporter>().As<IConnectionExporter>().SingleInstance();  // SingleInstance must be here because of using one instance in importers!
            builder.RegisterType<ConnectionsExporter>();

            builder.RegisterType<GeometryBuilder>().As<IGeometry>();
            builder.RegisterType<GeometryProvider>().As<IGeometryProvider>();
            builder.RegisterType<TeklaStructuresPlugin.BimApi.Model>().As<IIdeaModel>().SingleInstance(); // SingleInstance must be here in case of exporting one connection, because connection is ready in Model immediately at Export

            builder.RegisterInstance(logger);    // logger created befor Container is built
            builder.RegisterType<PluginLogger>().As<IPluginLogger>().SingleInstance(); // SingleInstance must be here because logger is created above and registered as SharedObject. More instances of PluginLogger would be created in this case
            // The TypedParameter supplies the folder string to TeklaBimApplication's string
            // constructor parameter; ModelPathHolder below receives the same string.
            builder.RegisterType<TeklaBimApplication>().As<IApplicationBIM>().SingleInstance().WithParameter(new TypedParameter(typeof(string), applicationBIMArgs));
            builder.RegisterType<BimPluginFactory>().As<IBIMPluginFactory>().SingleInstance();
            builder.RegisterInstance(new ModelPathHolder(applicationBIMArgs)).As<IPersistenceHost>();
            // Building must come after every registration; the container is returned to the caller
            // and is not disposed here.
            var container = builder.Build();
            return container;
        }

        /// <summary>
        /// Start PrideZa client and connect to it
        /// </summary>
        public void StartPrideZa()
        {
            logger.LogDebug(Resource.Info_StartClient, null);
            try
            {
                logger.LogTrace(Resource.Trace_StartingClient, null);

                string commFolder = GetPluginCommunicationFolder();

                var container = BuildContainer(commFolder);

                // Importers
                var dispatcher = container.Resolve<IImportDispatcher>();

                // Register a custom importer.
                dispatcher.AddImporter(typeof(IIdeaCrossSection), container.Resolve<CrossSectionImporter>());
                // Each call maps a BIM interface type to the importer that handles it; these
                // mappings are added before the host starts running.
                dispatcher.AddImporter(typeof(IIdeaMaterial), container.Resolve<MaterialImporter>());
                dispatcher.AddImporter(typeof(IIdeaMember1D), container.Resolve<MemberImporter>());
                dispatcher.AddImporter(typeof(IIdeaNode), container.Resolve<NodeImporter>());
                dispatcher.AddImporter(typeof(IIdeaPlate), container.Resolve<PlateImporter>());
                dispatcher.AddImporter(typeof(IIdeaWeld), container.Resolve<WeldImporter>());
                dispatcher.AddImporter(typeof(IIdeaWorkPlane), container.Resolve<WorkPlaneImporter>());
                dispatcher.AddImporter(typeof(IIdeaCut), container.Resolve<CutImporter>());
                dispatcher.AddImporter(typeof(IIdeaBoltAssembly), container.Resolve<BoltAssemblyImporter>());
                dispatcher.AddImporter(typeof(IIdeaBoltGrid), container.Resolve<BoltGridImporter>());
                dispatcher.AddImporter(typeof(IIdeaNegativePlate), container.Resolve<NegativePlateImporter>());
                dispatcher.AddImporter(typeof(IIdeaFoldedPlate), container.Resolve<FoldedPlateImporter>());
                dispatcher.AddImporter(typeof(IIdeaConnectionPoint), container.Resolve<ConnectionPointImporter>());
                dispatcher.AddImporter(typeof(IIdeaConnectedMember), container.Resolve<ConnectedMemberImporter>());

                //Exporters
                var dispatcherExporters = container.Resolve<IExportDispatcher>();


                var bimFactory = container.Resolve<IBIMPluginFactory>();
                var pluginLogger = container.Resolve<IPluginLogger>();
                // The host receives the current model path, the factory and the plugin logger,
                // which are singletons in the container, so it shares them with the other
                // registered services.
                IBIMPluginHosting pluginHost = BIMPluginHosting.Create(TeklaApp.CurrentModelPath, bimFactory, pluginLogger);

                // The current process id, passed as text, identifies this Tekla process to the
                // host.
                int processId = Process.GetCurrentProcess().Id;
                // RunAsync is not awaited, so StartPrideZa returns once hosting has started and
                // the running work is exposed through RunTask.
                RunTask = pluginHost.RunAsync(processId.ToString(), commFolder);
            }
            catch (Exception ex)
            {
                logger.LogError(Resource.Error_StartingClient, ex);
                // A bare throw rethrows the exception with its stack trace intact, after it has
                // been logged.
                throw;
            }
        }

        /// <summary>
        /// Returns Tekla plugin communication folder.
        /// </summary>
        private string GetPluginCommunicationFolder()
        {
            var modelInfo = TeklaApp.Model.GetInfo();
            // For a model at path C:\Models\Hall named Hall.db1, the file name without extension
            // is Hall, so the result is C:\Models\Hall\Hall.
            return Path.Combine(modelInfo.ModelPath, Path.GetFileNameWithoutExtension(modelInfo.ModelName));
        }
    }
}
