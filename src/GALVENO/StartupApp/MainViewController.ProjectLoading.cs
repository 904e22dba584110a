/*
 * Handles the results of background project loading, synchronizing and confirmation tasks, and
 * shows the follow-up dialogs and setup for the loaded project. The task handlers read the outcome
 * through GetResultOnNonUiThread and branch on it. UI work is marshalled with
 * Dispatcher.BeginInvoke(...).Wait(), so the handler blocks until the dialog or notification has
 * finished. The handlers share ServiceInputParam and StructuralModel with the rest of the
 * controller. Material prices are calculated and a continuous save is attempted only when
 * ValidateInputParam accepts the input. Every path through the task handlers and
 * RefreshProjectStructure ends with FinishLoading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using App;
using CI.Common;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StartupApp.Commands;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Nonconformities;
using SyneLin.Controls;
using SyneLin.Wizard;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics.Checks;
using Unity;

namespace GALVENO.StartupApp
{
    public partial class MainViewController : NotifyPropertyChangedImpl
	{
		/// <summary>
		/// Cancelled, Completed2 and Completed each return early, so ServiceInputParam and the
		/// subscriber are only touched for the other outcomes.
		/// </summary>
		private void HandleProjectLoaded(Task<HostedModelerResult> task)
		{
			if (task.GetResultOnNonUiThread().OpenningResult == HostedModelerResult.LoadOutcome.Cancelled)
			{
				FinishLoading();
				return;
			}
			if (task.GetResultOnNonUiThread().OpenningResult == HostedModelerResult.LoadOutcome.Completed2)
			{
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(NotifyModelerClosed)).Wait();
				FinishLoading();
				return;
			}
			if (task.GetResultOnNonUiThread().OpenningResult == HostedModelerResult.LoadOutcome.Completed)
			{
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => OnModelerCompleted(task))).Wait();
				FinishLoading();
				return;
			}
			// Only the remaining outcomes reach this point. Their input or its setup may be missing,
			// which is reported below.
			ServiceInputParam = task.GetResultOnNonUiThread().ServiceInputParam;
			StructuralModel = ServiceInputParam?.StructuralModel;
			// The struct model generator needs a setup. Without one, the missing setup is reported
			// on the UI thread and processing continues.
			if (ServiceInputParam != null && ServiceInputParam.Setup != null)
			{
				CreateStructModelGenerator(ServiceInputParam);
			}
			else
			{
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(ReportMissingSetup)).Wait();
			}
			// The Setup check runs again here because the branch above does not stop the method
			// when the setup is missing.
			if (ServiceInputParam?.Setup != null && !string.IsNullOrEmpty(ServiceInputParam.ProjectPath) && ValidateInputParam(ServiceInputParam))
			{
				// The price setup is stored in the field before CalculateMaterialPrice runs.
				materialPriceSetup = ServiceInputParam.Setup.MaterialPriceSetup;
				CalculateMaterialPrice();
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => ShowMaterialPriceResult(task))).Wait();
				SaveIfContinuous();
			}
			// A new subscriber is attached on every load, bound to the ServiceInputParam of that load.
			ModelerEventSubscriber subscriber = new ModelerEventSubscriber(ServiceInputParam, _unityContainer);
			eventAggregator.GetEvent<HostedModelerEventType>().Subscribe(subscriber);
			nonConformityIssues = task.GetResultOnNonUiThread().NonConfEntities;
			// The import dialog and the status reset happen only when no launch parameter supplies
			// a non-empty import path.
			if (!AppLaunchParameters.ImportNonConformitiesPath.Any((string x) => !string.IsNullOrEmpty(x)))
			{
				// The dialog opens only for more than three issues. Three issues show nothing,
				// while four open the dialog.
				if (task.GetResultOnNonUiThread().NonConfEntities != null && task.GetResultOnNonUiThread().NonConfEntities.Count > 3)
				{
					Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => ShowImportNonConformities(task.GetResultOnNonUiThread().NonConfEntities))).Wait();
				}
				StatusText = "";
			}
			FinishLoading();
		}

		/// <summary>
		/// Opens a fixed 310×640 modal window owned by the main window, listing the issues in an
		/// import view model.
		/// </summary>
		private static void ShowImportNonConformities(IList<INonConformityIssue> nonConformityIssues)
		{
			Window window = new Window();
			ImportNonConformityPresenter importPresenter = new ImportNonConformityPresenter();
			importPresenter.DataContext = new ImportNonConformitiesViewModel(nonConformityIssues, null);
			window.Width = 310.0;
			window.Height = 640.0;
			window.WindowStartupLocation = SyneLin.Controls.StyleManager.DialogDefaultWindowLocation;
			window.Owner = Application.Current.MainWindow;
			window.Content = importPresenter;
			window.ShowDialog();
		}

		private void ShowBimWizard(Action<object> callback)
		{
			// The wizard structure and its controller refer to each other, so the controller is
			// set on the structure after construction.
			var structure = CreateWizardStructure(ServiceInputParam, IDEAStructureType.Undefined, null, 0, null, null);
			BIMWizardController wizardController = new BIMWizardController(structure, IDEAStructureType.Undefined, null, null);
			structure.WizardController = wizardController;
			// No native owner handle is passed to the wizard.
			IntPtr ownerHandle = IntPtr.Zero;
			// The caller's callback runs only through OnWizardClosed, together with the structure
			// built here.
			wizardController.CreateWizard(ownerHandle, (WizardArgs args) => OnWizardClosed(args, structure, callback)).ShowWizard(false, false, false);
		}

		/// <summary>
		/// Expects ServiceInputParam and its Setup to be set, since both are dereferenced without
		/// checks.
		/// </summary>
		private void ShowDmAndDgSetup()
		{
			GuiActionInvoker guiActionInvoker = new GuiActionInvoker();
			ISystemLengthProvider systemLengthProvider = null;
			// The length provider is optional. If it is not registered, null is passed to the
			// check command.
			if (_unityContainer.IsRegistered<ISystemLengthProvider>())
			{
				systemLengthProvider = _unityContainer.Resolve<ISystemLengthProvider>();
			}
			IDesignMemberSetup designMemberSetup = ServiceInputParam.Setup.DesignMemberSetup;
			ICheckMemberSetup checkMemberSetup = ServiceInputParam.Setup.CheckMemberSetup;
			ShowDMAndDGSetupCommand showDMAndDGSetupCommand = new ShowDMAndDGSetupCommand(CreateSetupCommands(), designMemberSetup, checkMemberSetup, ServiceInputParam);
			// The setup dialog runs only when no import path was given and the check setup is not
			// configured yet. The non-conformity check and connection re-export run in either
			// case.
			if (!AppLaunchParameters.ImportNonConformitiesPath.Any((string x) => !string.IsNullOrEmpty(x)) && !checkMemberSetup.IsConfigured)
			{
				showDMAndDGSetupCommand.Execute(null);
			}
			StartCheckForNonConformitiesCommand.Run(ServiceInputParam, designMemberSetup, systemLengthProvider, guiActionInvoker, false);
			ConnectionReExportCommand.Run(ServiceInputParam, guiActionInvoker);
		}

		/// <summary>
		/// Unlike HandleProjectLoaded, this handler starts the hosted modeler itself when the load
		/// succeeded.
		/// </summary>
		private void HandleProjectLoadedResult(Task<HostedModelerResult> task)
		{
			if (task.GetResultOnNonUiThread().OpenningResult == HostedModelerResult.LoadOutcome.Completed2)
			{
				FinishLoading();
				return;
			}
			ServiceInputParam = task.GetResultOnNonUiThread().ServiceInputParam;
			// Only a Success outcome with input present starts the modeler. Every other outcome is
			// reported as a load failure on the UI thread.
			if (task.GetResultOnNonUiThread().OpenningResult == HostedModelerResult.LoadOutcome.Success && ServiceInputParam != null)
			{
				// Price calculation and saving are skipped when the setup or project path is
				// missing or validation fails, but the modeler still starts.
				if (ServiceInputParam.Setup != null && !string.IsNullOrEmpty(ServiceInputParam.ProjectPath) && ValidateInputParam(ServiceInputParam))
				{
					CalculateMaterialPrice();
					SaveIfContinuous();
				}
				ModelerEventSubscriber subscriber = new ModelerEventSubscriber(ServiceInputParam, _unityContainer);
				eventAggregator.GetEvent<HostedModelerEventType>().Subscribe(subscriber);
				CreateStructModelGenerator(ServiceInputParam);
				StartHostedModeler();
				// This message box is shown on the calling thread, not through the dispatcher.
				MessageBox.Show(task.GetResultOnNonUiThread().IssueDescription);
			}
			else
			{
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => ReportLoadFailure(task))).Wait();
			}
			FinishLoading();
		}

		private void OnConfirmationCompleted(Task<bool> task)
		{
			// A false result means the model was saved incorrectly. The user is told before
			// loading finishes.
			if (!task.GetResultOnNonUiThread())
			{
				MessageBox.Show(MessageConstants.ModelSavedIncorrectly, MessageConstants.CanNotAnonymizeTheModel, MessageBoxButton.OK);
			}
			FinishLoading();
		}

		private void OnIgnoredTaskCompleted(Task<bool> task)
		{
			FinishLoading();
		}

		/// <summary>
		/// A cancelled synchronization finishes loading without any message.
		/// </summary>
		private void OnSynchronizeCompleted(Task<GALVENO.StartupApp.Commands.SynchronizeProjectsResult> task)
		{
			if (task.GetResultOnNonUiThread().State == GALVENO.StartupApp.Commands.SynchronizeProjectsResult.ActionState.Canceled)
			{
				FinishLoading();
				return;
			}

			if (task.GetResultOnNonUiThread().Action == GALVENO.StartupApp.Commands.SynchronizeProjectsResult.PerformedAction.Recalculation || task.GetResultOnNonUiThread().Action == GALVENO.StartupApp.Commands.SynchronizeProjectsResult.PerformedAction.UpdateIdeaProject)
			{
				// A failed recalculation or project update shows the task's own message, or the
				// fallback text when that message is blank.
				if (task.GetResultOnNonUiThread().State != GALVENO.StartupApp.Commands.SynchronizeProjectsResult.ActionState.Success)
				{
					if (!string.IsNullOrWhiteSpace(task.GetResultOnNonUiThread().Message))
					{
						MessageBox.Show(task.GetResultOnNonUiThread().Message);
					}
					else
					{
						MessageBox.Show(MessageConstants.CanNotAnonymizeTheModel);
					}
				}
				else
				{
					// A successful recalculation or update publishes a Saving action so
					// hosting-app listeners can react.
					HostingAppEvent hostingAppEvent = AppActionMessaging.Instance(this).GetEvent<HostingAppEvent>();
					HostingAppEventArg hostingAppEventArg = new HostingAppEventArg();
					hostingAppEventArg.Action = HostingAppEventArg.HostingAppAction.Saving;
					hostingAppEvent.Publish(hostingAppEventArg);
				}
			}
			FinishLoading();
		}

		/// <summary>
		/// Requires a non-null ServiceInputParam. Unlike the load handlers, it does not check Setup
		/// before validating.
		/// </summary>
		private void RefreshProjectStructure()
		{
			if (!string.IsNullOrEmpty(ServiceInputParam.ProjectPath) && ValidateInputParam(ServiceInputParam))
			{
				CalculateMaterialPrice();
				SaveIfContinuous();
			}
			ModelerEventSubscriber subscriber = new ModelerEventSubscriber(ServiceInputParam, _unityContainer);
			eventAggregator.GetEvent<HostedModelerEventType>().Subscribe(subscriber);
			// StructuralModel is refreshed before the generator is created and the modeler is
			// started.
			StructuralModel = ServiceInputParam.StructuralModel;
			CreateStructModelGenerator(ServiceInputParam);
			StartHostedModeler();
			FinishLoading();
		}
	}
}
