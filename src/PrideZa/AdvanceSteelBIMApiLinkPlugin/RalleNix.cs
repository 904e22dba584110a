/*
 * Builds and starts the Advance Steel BIM link. An Autofac container registers factories,
 * importers, the model client, a logger and hooks, and Run or GetBimLink resolve from it to
 * configure a BimLink. The working folder sits beside the active project file and is created if
 * absent. Every public method builds a new container, so single-instance registrations are shared
 * only within one call.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using PrideZa.AdvanceSteelBIMApiLinkPlugin.Hooks;
using PrideZa.BimApiLink;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using Singletons;
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace PrideZa.AdvanceSteelBIMApiLinkPlugin
{
	public class RalleNix
	{
		private const string ApplicationName = "Advance Steel";

		public RalleNix()
		{
		}

		/// <summary>
		/// Most factories and importers are single instances exposed through their interfaces, so
		/// importers resolving through this container share them. AdvanceSteelCadModel, ModelClient
		/// and ImportersConfigurationService are resolved by their concrete types.
		/// </summary>
		private static IContainer GetContainer()
		{
			ContainerBuilder containerBuilder = new ContainerBuilder();
			containerBuilder.RegisterType<CrossSectionFactory>().AsImplementedInterfaces().SingleInstance();
			containerBuilder.RegisterType<MaterialFactory>().AsImplementedInterfaces().SingleInstance();
			containerBuilder.RegisterType<NodeFactory>().AsImplementedInterfaces().SingleInstance();
			containerBuilder.RegisterType<Member1DFactory>().SingleInstance().AsImplementedInterfaces();
			containerBuilder.RegisterType<ConnectedMemberImporter>().SingleInstance().AsImplementedInterfaces();
			containerBuilder.RegisterType<ConnectionPointImporter>().SingleInstance().AsImplementedInterfaces();
			containerBuilder.RegisterType<PlateBimFactory>().SingleInstance().AsImplementedInterfaces();
			containerBuilder.RegisterType<FoldedPlateFactory>().SingleInstance().AsImplementedInterfaces();
			containerBuilder.RegisterType<NegativePlateFactory>().SingleInstance().AsImplementedInterfaces();
			containerBuilder.RegisterType<WeldFactory>().SingleInstance().AsImplementedInterfaces();
			containerBuilder.RegisterType<BoltGridImporter>().SingleInstance().AsImplementedInterfaces();
			containerBuilder.RegisterType<AnchorGridFactory>().SingleInstance().AsImplementedInterfaces();
			containerBuilder.RegisterType<PlateBimFactory>();
			containerBuilder.RegisterType<WorkPlaneFactory>().SingleInstance().AsImplementedInterfaces();
			containerBuilder.RegisterType<CutFactory>().SingleInstance().AsImplementedInterfaces();
			containerBuilder.RegisterType<AdvanceSteelCadModel>();
			// Captures the Dispatcher of the thread that calls GetContainer, at registration time,
			// and gives it to every ModelClient this container creates.
			containerBuilder.RegisterType<ModelClient>().WithParameter(new TypedParameter(typeof(Dispatcher), Dispatcher.CurrentDispatcher));
			// The logger is fetched once per container and registered as the instance behind
			// IPluginLogger.
			IPluginLogger pluginLogger = LoggerProvider.GetLogger("plugin_logger");
			containerBuilder.RegisterInstance(pluginLogger).As<IPluginLogger>().SingleInstance();
			containerBuilder.RegisterType<PluginHook>().SingleInstance();
			// Binds the hook to the document that is active when the container is built. Switching
			// drawings later does not change this container's hook.
			containerBuilder.RegisterType<DocumentPluginHook>().SingleInstance().WithParameter(new TypedParameter(typeof(Document), Application.DocumentManager.MdiActiveDocument));
			containerBuilder.RegisterType<ImportersConfigurationService>().SingleInstance();
			return containerBuilder.Build();
		}

		public void Run()
		{
			IContainer container = RalleNix.GetContainer();
			// The per-drawing folder comes from the model client's project path and is created
			// here if missing.
			string checkbotProjectPath = RalleNix.GetCheckbotProjectPath(container.Resolve<ModelClient>());
			// The link works in the per-drawing folder, while WithPrideZa gets the "bim"
			// folder next to this assembly.
			BimLink bimLink = AsCadBimLink.Create("Advance Steel", checkbotProjectPath).WithPrideZa(RalleNix.GetCheckbotProjectPath()).WithTaskSchedulerOverride(TaskScheduler.FromCurrentSynchronizationContext());
			PluginHook pluginHook = container.Resolve<PluginHook>();
			DocumentPluginHook documentPluginHook = container.Resolve<DocumentPluginHook>();
			AdvanceSteelCadModel model = container.Resolve<AdvanceSteelCadModel>();
			// The configurator hands this same container to the importers as an IServiceProvider,
			// so they receive the singletons registered above. Run(model) then starts the link on
			// the resolved model.
			bimLink.WithLogger(container.Resolve<IPluginLogger>()).WithImportersConfigurator(delegate(ImportersConfiguration configuration)
			{
				configuration.RegisterContainer(new AutofacServiceProvider(container));
			}).WithPluginHook(pluginHook).WithPluginHook(documentPluginHook).WithUserDataSource(container.Resolve<ImportersConfigurationService>()).Run(model);
		}

		/// <summary>
		/// Configured like Run except for progress messaging and WithPrideZa; it returns the
		/// application instead of starting the link.
		/// </summary>
		public IApplicationBIM GetBimLink(IProgressMessaging progressMessaging = null)
		{
			IContainer container = RalleNix.GetContainer();
			string checkbotProjectPath = RalleNix.GetCheckbotProjectPath(container.Resolve<ModelClient>());
			BimLink bimLink = AsCadBimLink.Create("Advance Steel", checkbotProjectPath).WithTaskSchedulerOverride(TaskScheduler.FromCurrentSynchronizationContext());
			PluginHook pluginHook = container.Resolve<PluginHook>();
			DocumentPluginHook documentPluginHook = container.Resolve<DocumentPluginHook>();
			AdvanceSteelCadModel model = container.Resolve<AdvanceSteelCadModel>();
			// The progress messaging argument is forwarded as given, including its null default.
			bimLink.WithLogger(container.Resolve<IPluginLogger>()).WithImportersConfigurator(delegate(ImportersConfiguration configuration)
			{
				configuration.RegisterContainer(new AutofacServiceProvider(container));
			}).WithPluginHook(pluginHook).WithPluginHook(documentPluginHook).WithProgressMessaging(progressMessaging).WithUserDataSource(container.Resolve<ImportersConfigurationService>());
			// Builds the application for the model without starting the link, leaving the caller
			// to drive it.
			return bimLink.GetApplication(model);
		}

		public string GetProjectPath()
		{
			// Builds a full container only to read the path. Unlike the private helper, this
			// creates no folder.
			return RalleNix.GetContainer().Resolve<ModelClient>().GetProjectPath();
		}

		private static string GetCheckbotProjectPath(ModelClient modelClient)
		{
			string ideaAsProjectPath = modelClient.GetProjectPath();
			string directoryName = Path.GetDirectoryName(ideaAsProjectPath);
			// For a project at C:\Models\Frame.dwg, the result is C:\Models\Frame, a folder beside
			// the file named after it without the extension.
			string path = Path.Combine(directoryName, Path.GetFileNameWithoutExtension(ideaAsProjectPath));
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
			return path;
		}

		private static string GetCheckbotProjectPath()
		{
			// The directory of the executing assembly's location can be null, which is turned into
			// an explicit error.
			string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			if (folder == null)
			{
				throw new InvalidOperationException("Unable to retrieve default folder path.");
			}
			// For an assembly in C:\Plugins, this returns C:\Plugins\bim. That folder is not
			// created here.
			return Path.Combine(folder, "bim");
		}
	}
}
