/*
 * Runs the session side of the main view controller. It ends project synchronization, tracks the
 * isBusy flag and queues UI refreshes on the WPF dispatcher, and starts commands and publishes
 * them through the Prism event aggregator. It builds a structural model generator whose origin
 * checks decide which features are enabled, and tears a session down by disposing its data and
 * deleting its working directory. It also loads the service entry point by assembly name and
 * registers a length provider in the Unity container, filled from the model's ECEN or SIA steel
 * setup.
 */
using CI.Common;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.Services.Setup.Steel.SIA;
using GALVENO.StartupApp.Commands;
using GALVENO.StartupApp.Config;
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using CI.Ext.Localization;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using Sentry;
using Prism.Events;
using AnalysisModel;
using Unity;
using GALVENO.UI.Common;
using GALVENO.StructModel;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Checks;
using System.Threading.Tasks;

namespace GALVENO.StartupApp
{
	public partial class MainViewController : NotifyPropertyChangedImpl
	{
		private void OnProjectsSynchronized(Task<SynchronizeProjectsResult> resultTask)
		{
			SynchronizeProjectsResult result = resultTask.GetResultOnNonUiThread();
			// Only a failed synchronization shows the error. The box is modal, so synchronization
			// ends only after it is closed.
			if (result.State == SynchronizeProjectsResult.ActionState.Failed)
			{
				MessageBoxResult res = MessageBox.Show(Dict.UnableToAccessUserFolder, Dict.Error, MessageBoxButton.OK);
			}

			// This runs whatever the state, so the busy flag is cleared even after a failure.
			EndSynchronization();
		}

		private void ScheduleUiRefresh()
		{
			// BeginInvoke queues RefreshUi and returns at once, so any thread can request a
			// refresh without waiting for it.
			DispatcherOperation operation = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(RefreshUi));
		}

		private void SubscribeToEvents()
		{
			// Each command re-queries CanExecute, then State is notified, so bound buttons and
			// state bindings re-read the controller.
			NewProjectCommand.RaiseCanExecuteChanged();
			OpenProjectCommand.RaiseCanExecuteChanged();
			SaveProjectCommand.RaiseCanExecuteChanged();
			SaveProjectAsCommand.RaiseCanExecuteChanged();
			CloseProjectCommand.RaiseCanExecuteChanged();
			ImportCommand.RaiseCanExecuteChanged();
			ExportCommand.RaiseCanExecuteChanged();
			SynchronizeCommand.RaiseCanExecuteChanged();
			CalculateCommand.RaiseCanExecuteChanged();
			ShowResultsCommand.RaiseCanExecuteChanged();
			OpenModelerCommand.RaiseCanExecuteChanged();
			GenerateReportCommand.RaiseCanExecuteChanged();
			ProjectSettingsCommand.RaiseCanExecuteChanged();
			CodeSetupCommand.RaiseCanExecuteChanged();
			MaterialsCommand.RaiseCanExecuteChanged();
			CrossSectionsCommand.RaiseCanExecuteChanged();
			LoadCasesCommand.RaiseCanExecuteChanged();
			CombinationsCommand.RaiseCanExecuteChanged();
			UndoCommand.RaiseCanExecuteChanged();
			RedoCommand.RaiseCanExecuteChanged();
			OpenRecentCommand.RaiseCanExecuteChanged();
			HelpCommand.RaiseCanExecuteChanged();
			ExitCommand.RaiseCanExecuteChanged();
			NotifyPropertyChanged(StatePropertyName);
		}

		private void HandleSyncCompleted(object sender, EventArgs e)
		{
			EndSynchronization();
		}

		private void ResetState()
		{
		}

		private void ExecuteCommand(ICommandHandler commandHandler)
		{
			// The busy flag is set and a refresh is queued before the command starts, so the UI
			// can show the busy state first. The Start event is handled by the overload and then
			// published to subscribers.
			isBusy = true;
			ScheduleUiRefresh();
			CmdExecutionEventArg eventArg = new CmdExecutionEventArg(commandHandler, CmdExecutionEventArg.CommandStatus.Start);
			ExecuteCommand(eventArg);
			eventAggregator.GetEvent<CmdExecutionEvent>().Publish(eventArg);
		}

		private void EndSynchronization()
		{
			// The flag is cleared on the calling thread, while the post-synchronization refresh is
			// queued on the dispatcher and not awaited.
			isBusy = false;
			DispatcherOperation operation = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(RefreshAfterSynchronization));
		}

		private IStructModelGenerator CreateStructModelGenerator(IServiceInputParam inputParam)
		{
			// If any link from inputParam to the generator is null, the code falls through to
			// clearing all four flags and returning null. Otherwise the generator is stored in the
			// field and initialized with the same input, and its origin checks set the flags. For
			// example, IsUsmOrigin true enables synchronization.
			if (inputParam != null)
			{
				if (inputParam.StructuralModel != null)
				{
					IStructuralModelOrigin origin = inputParam.StructuralModel.Origin;
					if (origin != null)
					{
						structModelGenerator = origin.CreateGenerator();
						if (structModelGenerator != null)
						{
							structModelGenerator.Initialize(inputParam);
							hasResults = structModelGenerator.IsAimOrigin;
							isSynchronizeEnabled = structModelGenerator.IsUsmOrigin;
							isModelerCommandEnabled = structModelGenerator.IsWebOrigin;
							isGeneratorFlagD = structModelGenerator.IsCtuOrigin;
							return structModelGenerator;
						}
					}
				}
			}

			isSynchronizeEnabled = false;
			hasResults = false;
			isModelerCommandEnabled = false;
			isGeneratorFlagD = false;
			return null;
		}

		private void HandleModelChanged(ModelerModelChangeEventArg obj)
		{
			// Only structural and analysis model creation are stored, yet every action queues a
			// refresh. Each cast throws InvalidCastException if Parameter holds another type.
			switch (obj.Action)
			{
				case ModelerModelChangeEventArg.ModelActionType.StructureModelCreated:
					ServiceInputParam.StructuralModel = (IStructuralModel)obj.Parameter;
					break;

				case ModelerModelChangeEventArg.ModelActionType.AnalysisModelCreated:
					ServiceInputParam.AnalysisModel = (IAnalysisModel)obj.Parameter;
					break;

				default:
					break;
			}

			ScheduleUiRefresh();
		}

		private Window ResolveMainWindow()
		{
			// This returns null when no Window is registered under MainWindowName.
			Window mainWindow = null;

			if (container.IsRegistered<Window>(MainWindowName))
			{
				mainWindow = container.Resolve<Window>(MainWindowName);
			}

			return mainWindow;
		}

		private void ResetSession()
		{
			// The generator is disposed only if it implements IDisposable, but the field is
			// cleared either way.
			if (structModelGenerator != null)
			{
				(structModelGenerator as IDisposable)?.Dispose();
				structModelGenerator = null;
			}

			string workingDir = ServiceInputParam.WorkingDirectory;

			logger.LogDebug($"Open Project workingDir = {workingDir}");

			// The results, structural model and project data are each disposed and nulled, so a
			// second reset skips them. The analysis model is only dropped.
			if (ServiceInputParam.ResultsProvider != null)
			{
				ServiceInputParam.ResultsProvider.Dispose();
				ServiceInputParam.ResultsProvider = null;
			}

			if (ServiceInputParam.StructuralModel != null)
			{
				ServiceInputParam.StructuralModel.Dispose();
				ServiceInputParam.StructuralModel = null;
			}

			if (ServiceInputParam.ProjectData != null)
			{
				ServiceInputParam.ProjectData.Dispose();
				ServiceInputParam.ProjectData = null;
			}

			ServiceInputParam.AnalysisModel = null;

			ResetState();
			ResetState2();
			ScheduleUiRefresh();

			// A null or empty path skips deletion. Deletion is recursive, and a failure is logged
			// and shown rather than thrown, so the reset still completes.
			if (workingDir != null && workingDir != string.Empty)
			{
				try
				{
					if (Directory.Exists(workingDir))
					{
						Directory.Delete(workingDir, true);
					}
				}
				catch (Exception ex)
				{
					SentryId sentryId = logger.LogError(workingDir, ex);
					MessageBox.Show(string.Format(Dict.UnableToCreateOrWOriteToWorkingDir, workingDir), Dict.Error, MessageBoxButton.OK);
				}
			}

			pendingMessage = string.Empty;
		}

		private void LoadStartupConfig()
		{
			StartupConfigSection section = AppConfigMngr.StartupConfigSection;
			startupConfigValue = section.ProjectDirectory;
			recentFilesProxy = AppConfigMngr.StartupConfigSection.RecentFiles;
		}

		private void InitializeServiceEntryPoint()
		{
			EntryPointLauncher launcher = new EntryPointLauncher();
			launcher.owner = this;
			// The assembly is loaded and its entry point created only once per controller. Wait
			// blocks until StartService has run on the dispatcher, so the flag is set only after
			// startup.
			if (!IsServiceInitialized)
			{
				Assembly assembly = Assembly.Load(new AssemblyName(ServiceAssemblyName));
				launcher.serviceEntryPoint = (IServiceEntryPoint)assembly.CreateInstance(ServiceEntryPointTypeName);
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(launcher.StartService)).Wait();
				IsServiceInitialized = true;
			}
		}

		private void InitializeIfMissing()
		{
			if (ServiceEntryPoint == null)
			{
				// InitializeOnUiThread runs only when no entry point exists, and the caller waits
				// for it.
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(InitializeOnUiThread)).Wait();
			}
		}

		private void RegisterLengthProvider(IUnityContainer container)
		{
			// A provider already registered is kept, even if the model has changed since.
			if (!container.IsRegistered<ISystemLengthProvider>())
			{
				var eturnaSystemLengthProviderData = SystemLengthProviderData.GetDefaultProviderData();
				// StructuralModel must be set, since it is dereferenced unchecked. Only ECEN and
				// SIA copy setup values, and other codes register the defaults. Setup 1 is
				// preferred. Failing that, the model's SteelSetup for the code is used after
				// leaving edit mode and loading lazy properties. With neither, StructuresSetup is
				// forced to false.
				if (ServiceInputParam.StructuralModel.CountryCode == CountryCode.ECEN)
				{
					ISteelSetupECEN setupECEN;
					ServiceInputParam.StructuralModel.Setups.GetContainer<ISteelSetupECEN>().Items.TryGet(1, out setupECEN);
					if (setupECEN == null)
					{
						if (ServiceInputParam.StructuralModel.SteelSetup != null)
						{
							setupECEN = ServiceInputParam.StructuralModel.SteelSetup.ECEN;
							setupECEN.EditMode = false;
							setupECEN.UpdateLazyLoadProperty();
						}
					}
					if (setupECEN != null)
					{
						eturnaSystemLengthProviderData.MembersMeshSize = setupECEN.BeamMeshSize;
						eturnaSystemLengthProviderData.StructuresSetup = setupECEN.StructuresSetup;
						eturnaSystemLengthProviderData.ConnectionDetailedMeshSize = setupECEN.ConnectionDetailedMeshSize;
						eturnaSystemLengthProviderData.ConnectionRawMeshSize = setupECEN.ConnectionRawMeshSize;
						eturnaSystemLengthProviderData.FixedCcessBoltMeshElementsPerLength = setupECEN.FixedCcessBoltMeshElementsPerLength;
					}
					else
					{
						eturnaSystemLengthProviderData.StructuresSetup = false;
					}
				}
				else if (ServiceInputParam.StructuralModel.CountryCode == CountryCode.SIA)
				{
					// The selection matches the ECEN branch, using the SIA setup type.
					ISteelSetupSIA setupSIA;
					ServiceInputParam.StructuralModel.Setups.GetContainer<ISteelSetupSIA>().Items.TryGet(1, out setupSIA);
					if (setupSIA == null)
					{
						if (ServiceInputParam.StructuralModel.SteelSetup != null)
						{
							setupSIA = ServiceInputParam.StructuralModel.SteelSetup.SIA;
							setupSIA.EditMode = false;
							setupSIA.UpdateLazyLoadProperty();
						}
					}
					if (setupSIA != null)
					{
						eturnaSystemLengthProviderData.MembersMeshSize = setupSIA.BeamMeshSize;
						eturnaSystemLengthProviderData.StructuresSetup = setupSIA.StructuresSetup;
						eturnaSystemLengthProviderData.ConnectionDetailedMeshSize = setupSIA.ConnectionDetailedMeshSize;
						eturnaSystemLengthProviderData.ConnectionRawMeshSize = setupSIA.ConnectionRawMeshSize;
						eturnaSystemLengthProviderData.FixedCcessBoltMeshElementsPerLength = setupSIA.FixedCcessBoltMeshElementsPerLength;
					}
					else
					{
						eturnaSystemLengthProviderData.StructuresSetup = false;
					}
				}

				SystemLengthProvider ssystemLengthProvider = new SystemLengthProvider(ServiceInputParam, eturnaSystemLengthProviderData);
				container.RegisterInstance<ISystemLengthProvider>(ssystemLengthProvider);
			}
		}
	}
}
