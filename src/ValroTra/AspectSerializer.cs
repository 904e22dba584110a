/*
 * Prism module that wires the main window at startup: OnInitialized resolves services from the
 * container, registers views into named regions, ties the Redux-style store to GUI refreshes and
 * registers the backstage, save and results commands. When a gRPC control port is configured, it
 * also starts the automation client and hosting, logging failures instead of throwing them. When a
 * project directory is given, the directory is first tested for write access and then either
 * loaded as an existing settings folder or, if empty, offered as a new project through the
 * backstage. ResolveWindowManager and CreateStore build the store once and cache it on
 * App.RibbonViewModel.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Prism.Services.Dialogs;
using ValroTra.Presentation;
using SyneLin.WsBase.PlugIn.Framework;
using PrideZa.AppAutomation;
using PrideZa.Services;
using PrideZa.Services.Taskbar;
using PrideZa.Services.PluginsReports;
using PrideZa.Services.QualityServices;
using PrideZa.Services.UpdateChecker;
using Redux;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using SyneLin.OpenModel;
using PrideZa.Views;
using PrideZa.Events;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Model;
using PrideZa.BimApiLink.Extensions;
using PrideZa.Store.Presentation;
using PrideZa.BimApiLink.Config;
using PrideZa.BimApiLink.Storage;
using PrideZa.Store.Services.Model;
using ValroTra.JsonProject.Providers;
using PrideZa.Plugin.Grpc;
using PrideZa.BimApiLink.Grpc;
using PrideZa.CheckbotPlugins;
using SyneLin.WsBasicTypes;
using ValroTra.Events;
using PrideZa.Translation;
using ValroTra.Store.Middleware;
using ValroTra.Store.Actions;
using PrideZa.CheckbotPlugins.Interfaces;
using ValroTra.Windows.Results;
using SyneLin.OpenModelBase;
using SyneLin.ConModel;
using ValroTra.Helpers;
using PrideZa.BimApiLink.CommonInteraction.Converters;
using PrideZa.BimApiLink.Converters;
using PrideZa.BimApiLink.CustomerSettings;
using PrideZa.Settings.Interfaces;
using PrideZa.SettingsStore;
using PrideZa.BimInterface.PluginLogger;
using PrideZa.BimApiLink.License;
using ValroTra.Providers;
using ValroTra.States;
using ValroTra.Store;
using ValroTra.Store.Reducers;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using PrideZa.BimApiLink.Embedding;
using PrideZa.BimApiLink.Embedding.Contexts;
using PrideZa.Store.Settings;
using PrideZa.BimApiLink.Instances;
using PrideZa.PluginSystem;
using ValroTra.Services.EmbeddedPluginsService.Interfaces;
using PrideZa.CheckbotPlugin.Api;
using ValroTra.Store.Entities;
using PrideZa.BimApiLink.Converters.Serialization;
using PrideZa.BimApiLink.Converters.DataProvider;
using BIM = PrideZa.BimApiLink;
using SyneLin.ConnectionPresenter.Base;
using CI.StructuralElements;
using PrideZa.Services.Events;
using CI.Geometry3D;
using PrideZa.Services.PluginsReports.Interfaces;
using CI.StructuralElements.Enums;
using GALVENO.UI.Common.Events;
using SyneLin.OpenModel.Material;
using PrideZa.Services.PluginsReports.PluginsData;
using ValroTra.Results.Service;
using ValroTra.Results.Interfaces;
using ValroTra.Settings.Helpers;
using ValroTra.Services.QualityService.Interfaces;
using PrideZa.Services.Results.Interfaces;
using ValroTra.Services.QualityService;
using ValroTra.Services.ResAssembly;
using ValroTra.Serialization.MultiCheck;
using ValroTra.Serialization.Reports;
using PrideZa.Store.GenAdapters;
using PrideZa.Store.Utils;
using PrideZa.Store.Utils.Json;
using ValroTra.Settings;
using PrideZa.Settings.Shared;
using PrideZa.Checkbot.Properties;
using ValroTra.Windows.Results.Utils;
using PrideZa.CheckbotPlugin.Api.Extensions;
using PrideZa.PluginFramework.Services.MultiCheck;
using PrideZa.Driver;
using CBDataSubSet = PrideZa.Store.DataSubSet;
using PrideZa.CommonCalculate.Contracts;
using PrideZa.CommonCalculateAdapter.Contracts;
using PrideZa.Desktop.Core.Contracts;
using PrideZa.ConnectionChecks.Model;
using PrideZa.ConnectionChecks.Service;
using PrideZa.FileLock;
using PrideZa.ConnectionChecks.Service.ConnectionCheckRepository;
using LorneVo;
using PrideZa.WebBrowserServices;
using FennoNo;
using CI.ServicesPresentTypes.DataTypes;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.Domain.Tasks;
using ValroTra.Services.ResAssembly.Common;
using LorneVo.Infrastructure.Events;
using PrideZa.SettingsStore.SharedSettingsFactory;

namespace ValroTra
{
	internal sealed partial class AspectSerializer : Prism.Modularity.IModule, IDisposable
	{
		/// <summary>
		/// Assigned in OnInitialized and used by its project-directory error path, so it stays null
		/// until OnInitialized runs.
		/// </summary>
		private IErrorHandler _errorHandler;

		/// <summary>
		/// Static logger shared by every instance and by the static helpers; writes under the
		/// "Checkbot" category.
		/// </summary>
		private static readonly IIdeaLogger _logger = ApplicationLogger.CreateLogger("Checkbot", LoggerCreationOptions.None);

		/// <summary>
		/// Separate logger for the "Checkbot.Plugins" category.
		/// </summary>
		private static readonly IIdeaLogger _pluginLogger = ApplicationLogger.CreateLogger("Checkbot.Plugins", LoggerCreationOptions.None);

		/// <summary>
		/// Supplied through the constructor by the container and exposed through RegionManager for
		/// the view registrations in OnInitialized.
		/// </summary>
		private readonly IRegionManager _regionManager;

		/// <summary>
		/// Set by the first Dispose call so that later calls do nothing.
		/// </summary>
		private bool _disposedValue;

		public AspectSerializer(IRegionManager regionManager)
		{
			_regionManager = regionManager;
		}

		/// <summary>
		/// Builds three delegate commands over the shared store and registers each on the matching
		/// application command, so a UI element bound to the application command reaches these
		/// handlers.
		/// </summary>
		private static void SubscribeToCommands(IApplicationCommands appCommands, IEventAggregator eventAggregator, IStore<State> store, IProjectService ideaProjectManager)
		{
			DelegateCommand showBackstageCommand = new DelegateCommand(delegate
			{
				eventAggregator.GetEvent<OpenBackstageEvent>().Publish(BackstagePage.New);
			});
			appCommands.BackstageCommand.RegisterCommand(showBackstageCommand);
			// Saves only when a project is loaded. The store receives the action returned by
			// SaveProject, and a status message is shown for 5 (seconds, by the payload's use
			// here).
			DelegateCommand saveCommand = new DelegateCommand(delegate
			{
				State state = store.GetState();
				if (state.Project != null)
				{
					store.Dispatch(ideaProjectManager.SaveProject(state.Project));
					eventAggregator.GetEvent<GALVENO.UI.Common.Events.StatusMessageEvent>().Publish(new StatusMessagePayload(PrideZa.Translation.Translator.Save(), 5));
				}
			}, () => ideaProjectManager.CanSaveProject());
			appCommands.SaveCommand.RegisterCommand(saveCommand);
			// Saves pending changes before opening the viewer, so the viewer sees the saved
			// project. With no project loaded, the command does nothing.
			DelegateCommand openResultsCommand = new DelegateCommand(delegate
			{
				if (store.GetState().Project != null)
				{
					if (ideaProjectManager.CanSaveProject())
					{
						// Goes through saveCommand rather than calling SaveProject directly, so
						// the status message is published as well.
						saveCommand.Execute();
					}
					store.Dispatch(RefreshResultsActions.OpenResultsViewerAction());
				}
			});
			appCommands.OpenResultsCommand.RegisterCommand(openResultsCommand);
			// Makes WPF re-query CanExecute at once, so the new Save command's enabled state is
			// correct before any user input.
			System.Windows.Input.CommandManager.InvalidateRequerySuggested();
		}

		/// <summary>
		/// Static, so every module instance sees the same value.
		/// </summary>
		private static IStore<State> Store { get; set; }

		public IRegionManager RegionManager => _regionManager;

		/// <summary>
		/// Runs once after module loading. The order matters: the store subscription and commands
		/// must exist before automation events or the project-name event can dispatch actions.
		/// </summary>
		public void OnInitialized(IContainerProvider containerProvider)
		{
			string[] commandLineArgs = Environment.GetCommandLineArgs();
			Process parentProcess = null;
			// Looking up the parent process can fail. Failure is only logged as a warning and
			// parentProcess stays null.
			try
			{
				parentProcess = Process.GetCurrentProcess().GetParentProcess();
			}
			catch (Exception exception)
			{
				_logger.Warning(string.Empty, exception, (Action<IEventBuilder>)null);
			}
			// The translated text is used as a format string with three arguments: the joined
			// command line, the parent name and the parent id. When parentProcess is null, the
			// last two format as empty.
			_logger.Info(string.Format(PrideZa.Translation.Translator.License(), string.Join(" ", commandLineArgs), parentProcess?.ProcessName, parentProcess?.Id), (Action<IEventBuilder>)null);
			CalcApiProvider.GenerateResourcesDll(true);
			IApplicationConfig instance = containerProvider.Resolve<IApplicationConfig>();
			IStore<State> store = containerProvider.Resolve<IStore<State>>();
			IEventAggregator eventAggregator = containerProvider.Resolve<IEventAggregator>();
			SyneLin.MPRL.IMprlManager mprlManager = containerProvider.Resolve<SyneLin.MPRL.IMprlManager>();
			IModuleService moduleService = containerProvider.Resolve<IModuleService>();
			_errorHandler = containerProvider.Resolve<IErrorHandler>();
			PrideZa.ILibEntityReposFactory libEntityRepos = containerProvider.Resolve<PrideZa.ILibEntityReposFactory>();
			moduleService.AddModuleManager(containerProvider.Resolve<PrideZa.Modules.ConnectionModuleIS>());
			moduleService.AddModuleManager(containerProvider.Resolve<PrideZa.Modules.MemberModuleIS>());
			moduleService.AddModuleManager(containerProvider.Resolve<IReportGenerator>());
			// Associates each view type with a named region, so the region manager creates the
			// view when that region is shown.
			IRegionManager regionByName = RegionManager.RegisterViewWithRegion("ContentRegion", typeof(ContentView));
			IRegionManager regionByName2 = RegionManager.RegisterViewWithRegion("DataRegion", typeof(DataView));
			IRegionManager regionByName3 = RegionManager.RegisterViewWithRegion("ToolsRegion", typeof(ModelEntitiesView));
			IRegionManager regionByName4 = RegionManager.RegisterViewWithRegion("RibbonRegion", typeof(RibbonView));
			IRegionManager regionByName5 = RegionManager.RegisterViewWithRegion("StatusbarRegion", typeof(StatusBarView));
			IPresentationService presentationService = containerProvider.Resolve<IPresentationService>();
			// DistinctUntilChanged compares the anonymous projections with member-wise equality,
			// so the GUI refreshes only when one of these five values changes. A change elsewhere
			// in State, such as a setting, does not trigger a refresh.
			store.DistinctUntilChanged((State s) => new { s.Project, s.SelectedItems, s.ShowContainerById, DrawingSetup = s.AppStateNotPersistent?.DrawingSetup, ResultsDrawingSetup = s.AppStateNotPersistent?.ResultsDrawingSetup }).Subscribe(delegate(State state)
			{
				presentationService.GuiRefreshNeeded(state, skipStart: false);
			});
			IProjectService projectService = containerProvider.Resolve<IProjectService>();
			SubscribeToCommands(containerProvider.Resolve<IApplicationCommands>(), eventAggregator, store, projectService);
			PathSettings value = containerProvider.Resolve<PathSettings>();
			// The same token is given to the service host and to InitializeMprl.
			CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
			IProgressCallback progressCallback = containerProvider.Resolve<IProgressCallback>();
			Task task = containerProvider.Resolve<IIdeaServiceHost<IProgressCallback>>().RunAsync(string.Empty, cancellationTokenSource.Token, progressCallback);
			InitializeMprl(containerProvider, cancellationTokenSource.Token);
			ISharedSettingsFactory sharedSettingsFactory = containerProvider.Resolve<ISharedSettingsFactory>();
			// Automation is set up only when a control port is configured. The port text must
			// parse as an integer, or int.Parse throws out of OnInitialized.
			if (!string.IsNullOrEmpty(instance.GrpcControlPort))
			{
				PrideZa.Plugin.IBIMPluginClient<PrideZa.Plugin.IApplicationBIM> automationHosting = containerProvider.Resolve<PrideZa.Plugin.IBIMPluginClient<PrideZa.Plugin.IApplicationBIM>>();
				// The handler is marshalled onto the WPF dispatcher, so the store dispatch and the
				// status message run on the UI thread.
				automationHosting.OnAppUpdated += delegate(object sender, PrideZa.Plugin.ISEventArgs e)
				{
					Application.Current.Dispatcher.InvokeAsyncSafe("AutomationAppUpdated", delegate
					{
						// Counts as connected only when the app reports Started and the automation
						// status has the IsClient flag. Any other combination is shown as
						// disconnected.
						bool isConnected = e.Status == PrideZa.Plugin.AppStatus.Started && automationHosting.AutomationStatus.HasFlag(PrideZa.Plugin.AutomationStatus.IsClient);
						string statusMessage = "Automation status: " + (isConnected ? "connected" : "disconnected");
						_logger.Debug(statusMessage, (Action<IEventBuilder>)null);
						store.Dispatch(PrideZa.Store.Actions.SetOpeningModelResultAction(opening: isConnected));
						eventAggregator.GetEvent<GALVENO.UI.Common.Events.StatusMessageEvent>().Publish(new StatusMessagePayload(statusMessage, 5));
					}, System.Windows.Threading.DispatcherPriority.Normal);
				};
				_logger.Debug("Automation port: " + instance.GrpcControlPort, (Action<IEventBuilder>)null);
				// Connection failures are caught in the continuation and logged. They are not
				// rethrown, so startup continues without automation.
				Task grpcTask = containerProvider.Resolve<GrpcClient>().ConnectAsync(instance.AutomationClientId, int.Parse(instance.GrpcControlPort)).ContinueWith(delegate(Task t)
				{
					if (t.Exception != null)
					{
						_logger.Error("Cannot connect the automation client.", t.Exception, (Action<IEventBuilder>)null);
						return;
					}
					_logger.Debug("Automation client connected.", (Action<IEventBuilder>)null);
				});
				// A hosting failure is logged and also reported to the user through a status
				// message posted on the UI thread. Success is silent.
				Task task2 = automationHosting.RunAsync(instance.AutomationClientId).ContinueWith(delegate(Task t)
				{
					if (t.Exception != null)
					{
						_logger.Error("Cannot start the automation hosting.", t.Exception, (Action<IEventBuilder>)null);
						Application.Current.Dispatcher.InvokeAsyncSafe("AutomationHostingFailed", delegate
						{
							eventAggregator.GetEvent<GALVENO.UI.Common.Events.StatusMessageEvent>().Publish(new StatusMessagePayload("Automation is not available.", 5));
						}, System.Windows.Threading.DispatcherPriority.Normal);
					}
				});
			}
			// Optional project directory from the application config. It is expanded by
			// StringFormatter before use.
			string text = instance.ProjectDirectory;
			if (!string.IsNullOrEmpty(text))
			{
				try
				{
					text = SharedSettingsFactory.StringFormatter(text);
					_logger.Info($"Registering settings from file '{text}'", (Action<IEventBuilder>)null);
					// Throws InvalidOperationException if the folder cannot be created or written
					// to, which skips the load below and goes to the catch.
					RegisterSettings(text);
					// A folder with any file or subfolder is treated as existing settings. The
					// folder exists at this point because RegisterSettings created it if it was
					// missing.
					if (Directory.EnumerateFileSystemEntries(text).Any())
					{
						value.CreateSettingsFile(text);
					}
					else
					{
						// The path is split into parent folder and last segment. For a folder
						// "Frame" inside "Projects", Directory is the "Projects" folder and
						// ProjectName is "Frame".
						string baseDirectory = Path.GetDirectoryName(text);
						string fileName = Path.GetFileName(text);
						PrideZa.Events.SetProjectNameEvent event2 = eventAggregator.GetEvent<PrideZa.Events.SetProjectNameEvent>();
						PrideZa.Events.SetProjectNamePayload setProjectNamePayload = new PrideZa.Events.SetProjectNamePayload();
						setProjectNamePayload.Directory = baseDirectory;
						setProjectNamePayload.ProjectName = fileName;
						// The origin tag lets subscribers of SetProjectNameEvent tell where the
						// name came from.
						setProjectNamePayload.Origin = PrideZa.OriginType.LORDEREL;
						event2.Publish(setProjectNamePayload);
						// Opens the backstage on its Open page, where the user can continue with
						// the new project name.
						eventAggregator.GetEvent<OpenBackstageEvent>().Publish(BackstagePage.Open);
					}
				}
				catch (Exception ex)
				{
					IErrorHandler errorHandler = _errorHandler;
					IIdeaLogger logger = _logger;
					Exception exception2 = ex;
					ErrorHandlingParameters errorHandlingParameters = new ErrorHandlingParameters();
					errorHandlingParameters.HyperlinkText = Settings.Resources.ps_WhereDoIFindPdb;
					// The hyperlink first tries to show a dialog named by its first argument. If
					// resolving or showing it throws, a message box shows the first argument as
					// text and the second as caption.
					errorHandlingParameters.OnHyperlink = delegate(string a, string b)
					{
						try
						{
							containerProvider.Resolve<IDialogService>().ShowDialog(a, null, null);
						}
						catch
						{
							MessageBox.Show(a, b, MessageBoxButton.OK, MessageBoxImage.Hand);
						}
					};
					errorHandler.HandleError(logger, exception2, PrideZa.Translation.Translator.ParametersNotSet(), (object)null, errorHandlingParameters);
				}
			}
			PrideZa.CheckbotPlugins.CheckbotPluginsRoot checkRootService = containerProvider.Resolve<PrideZa.CheckbotPlugins.CheckbotPluginsRoot>();
		}

		/// <summary>
		/// Ensures the folder exists and that a file can be written in it. Any failure is logged
		/// and replaced with a translated InvalidOperationException about folder permissions.
		/// </summary>
		private void RegisterSettings(string settingsPath)
		{
			try
			{
				EnsureDirectory(settingsPath);
				SaveUserSettings(settingsPath);
			}
			catch (Exception ex)
			{
				_logger.Error("", ex, (Action<IEventBuilder>)null);
				throw new InvalidOperationException(PrideZa.Translation.Translator.FolderNotWritable() + " " + PrideZa.Translation.Translator.CheckFolderPermissions());
			}
		}

		private void EnsureDirectory(string path)
		{
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
		}

		/// <summary>
		/// Creates a file and closes it immediately. DeleteOnClose removes it again, so the only
		/// effect is proof that the folder accepts new files.
		/// </summary>
		private void SaveUserSettings(string configPath)
		{
			using (FileStream xml = new FileStream(Path.Combine(configPath, GetNewFile()), FileMode.Create, FileAccess.Write, FileShare.Read, 4096, FileOptions.DeleteOnClose))
			{
			}
		}

		/// <summary>
		/// Formats the translated template with the current process id, so two instances testing
		/// the same folder use different file names. For example, process 4312 yields the template
		/// with 4312 inserted.
		/// </summary>
		private string GetNewFile()
		{
			int num = Process.GetCurrentProcess().Id;
			return string.Format(PrideZa.Translation.Translator.Setting(), num);
		}

		/// <summary>
		/// Returns the cached store in App.RibbonViewModel if one is set. Otherwise it resolves the
		/// services the reducers need, builds the store once and caches it for later calls.
		/// </summary>
		private static object ResolveWindowManager(IContainerProvider containerProvider)
		{
			if (App.RibbonViewModel != null)
			{
				return App.RibbonViewModel;
			}
			CI.Common.Store.History.IStateHistory<State> stateHistory = containerProvider.Resolve<CI.Common.Store.History.IStateHistory<State>>();
			IModuleService moduleService = containerProvider.Resolve<IModuleService>();
			PrideZa.ILibEntityReposFactory libEntityRepos = containerProvider.Resolve<PrideZa.ILibEntityReposFactory>();
			IConnControlService commonModel = containerProvider.Resolve<IConnControlService>();
			PrideZa.Public.IBlobStorageProvider blobProvider = containerProvider.Resolve<PrideZa.Public.IBlobStorageProvider>();
			App.RibbonViewModel = CreateStore(stateHistory, moduleService, libEntityRepos, commonModel, blobProvider);
			return App.RibbonViewModel;
		}

		private static IStore<State> CreateStore(CI.Common.Store.History.IStateHistory<State> history, IModuleService moduleService, PrideZa.ILibEntityReposFactory libEntityRepos, IConnControlService commonModel, PrideZa.Public.IBlobStorageProvider blobProvider)
		{
			_logger.Info(PrideZa.Translation.Translator.CreatingStore(), (Action<IEventBuilder>)null);
			State defaultState = ValroTraState.Create();
			// The store starts from the default ValroTra state and reduces every action through
			// the root reducer built from these services.
			return new Redux.Store<State>(ReducersRootFactory.Create(history, moduleService, libEntityRepos, commonModel, blobProvider).Invoke, defaultState);
		}

		/// <summary>
		/// Only records that disposal happened. A repeated call changes nothing.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!_disposedValue)
			{
				_disposedValue = true;
			}
		}

		/// <summary>
		/// Public IDisposable entry point that forwards to the shared Dispose overload.
		/// </summary>
		public void Dispose()
		{
			Dispose(disposing: true);
		}
	}
}
