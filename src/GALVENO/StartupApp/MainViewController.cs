/*
 * Handles the results of project synchronization and hosted-modeller tasks, and loads a hosted
 * modeller from an assembly named in the input parameters. Each synchronize command is built from
 * this controller and ServiceInputParam, registered through SubscribeSynchronizeCommand, and its
 * task is continued with OnSynchronizeCompleted. When a hosted-modeller task ends without the
 * Completed2 outcome, OnHostedModelerTaskCompleted either retries by validating and preparing the
 * input and calling StartHostedModeler, or releases the ServiceManager and model selection.
 * StartHostedModeler parses the record, and RunHostedService builds a Unity container that holds
 * the shared services and the input for the loaded entry point.
 */
using CI.Common;
using CI.Setup;
using GALVENO.Services.Common;
using GALVENO.StartupApp.Model;
using PrideZa.Diagnostics;
using Microsoft.Win32;
using Prism.Events;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GALVENO.StartupApp.Events;
using GALVENO.UI.Common;
using CI.DataModel;
using Unity;
using Unity.Lifetime;
using SyneLin.MPRL;
using System.Windows.Threading;
using CI.Common.Settings;
using SyneLin.Controls.ViewModels;
using PrideZa.Diagnostics.Checks;
using GALVENO.StartupApp.Commands;
using App;

namespace GALVENO.StartupApp
{
    public partial class MainViewController : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// Canceled and Failed results are logged when they carry an exception. A Failed result
        /// with no exception shows a warning box instead. OnWorkWithCsModelFinished runs after
        /// every state, including any state the switch does not list.
        /// </summary>
        private void OnSynchronizeProjectsCompleted(Task<SynchronizeProjectsResult> t)
        {
            switch (t.GetResultOnNonUiThread().State)
            {
                case SynchronizeProjectsResult.ActionState.Canceled:
                    if (t.GetResultOnNonUiThread().Exception != null)
                        logger.Warn(string.Empty, t.GetResultOnNonUiThread().Exception);
                    break;

                case SynchronizeProjectsResult.ActionState.Failed:
                    if (t.GetResultOnNonUiThread().Exception != null)
                        logger.Error(string.Empty, t.GetResultOnNonUiThread().Exception);
                    else
                    {
                        var res = MessageBox.Show(Strings.msgTitle_Warning);
                    }
                    break;

                case SynchronizeProjectsResult.ActionState.Success:
                    // On success the SynchronizationSucceededCount registry value is reset to 0 on
                    // the UI dispatcher. The call is queued and is not awaited, so it may finish
                    // after OnWorkWithCsModelFinished.
                    Application.Current.Dispatcher.InvokeAsyncChecked("SynchronizeProjectsSucceeded",
                        () =>
                        {
                            RegistryUtils.SetValue((int)RegistryKeys.SynchronizationSucceededCount, 0, () => { }, null);
                        }, DispatcherPriority.Normal);
                    break;
            }

            OnWorkWithCsModelFinished();
        }

        private void ExecuteSynchronizeProjects(object o)
        {
            // Each execution builds a new command. The task's continuation is kept but discarded,
            // so the outcome is handled in OnSynchronizeCompleted and is not awaited here.
            SynchronizeProjectsCommand cmd = new SynchronizeProjectsCommand(this, ServiceInputParam);
            SubscribeSynchronizeCommand(cmd);

            Task<SynchronizeProjectsResult> task = cmd.GetSynchronizeProjectsTask();

            _ = task.ContinueWith(OnSynchronizeCompleted);
        }

        private bool CanExecuteSynchronizeProjects(object o)
        {
            // Reflects the isSynchronizeEnabled flag. The second and third commands share the
            // isModelerCommandEnabled flag instead.
            return isSynchronizeEnabled;
        }

        private void ExecuteSecondCommand(object o)
        {
            SecondModelerCommand cmd = new SecondModelerCommand(this, ServiceInputParam);
            SubscribeSynchronizeCommand(cmd);

            Task<SynchronizeProjectsResult> task = cmd.GetSynchronizeProjectsTask();

            _ = task.ContinueWith(OnSynchronizeCompleted);
        }

        private bool CanExecuteSecondCommand(object o)
        {
            return isModelerCommandEnabled;
        }

        private void ExecuteThirdCommand(object o)
        {
            ThirdModelerCommand cmd = new ThirdModelerCommand(this, ServiceInputParam);
            SubscribeSynchronizeCommand(cmd);

            // Unlike the other two commands, this one is started through ExecuteAsync rather than
            // GetSynchronizeProjectsTask.
            Task<SynchronizeProjectsResult> task = cmd.ExecuteAsync();

            _ = task.ContinueWith(OnSynchronizeCompleted);
        }

        private bool CanExecuteThirdCommand(object o)
        {
            return isModelerCommandEnabled;
        }

        /// <summary>
        /// Returns false after warning the user when the project has no members or no ProjectType.
        /// Otherwise it may change the input: a null ModelName is filled in from the ProjectType
        /// and the first project member.
        /// </summary>
        private bool ValidateInputParam(IServiceInputParam serviceInput)
        {
            // Count() enumerates the members, so an empty project is rejected here before
            // ProjectType is checked.
            if (serviceInput.Project.Members.Count() < 1)
            {
                MessageBox.Show(Strings.Text_InvalidInputData, Strings.msgTitle_Warning, MessageBoxButton.OK);
                return false;
            }
            if (serviceInput.ProjectType == null)
            {
                var res = MessageBox.Show(Strings.Text_InvalidInputData, Strings.msgTitle_Warning, MessageBoxButton.OK);
                return false;
            }
            if (serviceInput.ModelName == null)
            {
                serviceInput.ModelName = ServiceInputParamsFactory.GetModelName(serviceInput.ProjectType, serviceInput.Project.Members.FirstOrDefault());
            }
            return true;
        }

        private void OnHostedModelerTaskCompleted(Task<HostedModelerResult> t)
        {
            // Completed2 needs no further work. Completed skips the retry block, but isRetrySucc
            // stays false, so it still reaches the teardown below.
            if (t.GetResultOnNonUiThread().OpenningResult == HostedModelerResult.LoadOutcome.Completed2)
            {
                OnWorkWithCsModelFinished();
                return;
            }
            bool isRetrySucc = false;
            if (t.GetResultOnNonUiThread().OpenningResult != HostedModelerResult.LoadOutcome.Completed)
            {
                try
                {
                    Project = t.GetResultOnNonUiThread().Project;
                    // The result's Project and a new MaterialPriceSetup are assigned before
                    // validation, so they stay updated even when the retry is abandoned or throws.
                    materialPriceSetup = new MaterialPriceSetup(ServiceInputParam.Project);
                    // A retry proceeds only when the hosted modeller record is valid and the
                    // input passes validation, which may fill in a missing model name.
                    if (HostedModelerRecord.IsValid(ServiceInputParam.HostedModeler) && ValidateInputParam(ServiceInputParam))
                    {
                        PrepareServiceInputParamSection();
                        PrepareServiceInputParamMaterialsConcrete();

                        ModelerEventSubscriber handler = new ModelerEventSubscriber(ServiceInputParam, ServiceManager);
                        eventAggregator.GetEvent<HostedModelerEventType>().Subscribe(handler);

                        StructuralModel = ServiceInputParam.StructuralModel;
                        IStructModelGenerator generator = CreateStructModelGenerator(ServiceInputParam);
                        // StartHostedModeler tests the same record again before loading it.
                        StartHostedModeler();
                        RegisterToolboxResolver(HostedContainer);

                        // Set only after every step above returns without an exception. A throw
                        // anywhere in the block leaves it false and leads to teardown.
                        isRetrySucc = true;
                    }
                }

                catch (Exception ex)
                {
                    logger.LogError("Error loading model", ex);
                }
            }

            if (!isRetrySucc)
            {
                // Teardown: the ServiceManager is unregistered and cleared, so a later pass skips
                // it because of the null check, and the selection and applicability text are
                // reset.
                RetryChangeProjectIfNeeded();

                if (ServiceManager != null)
                {
                    ServiceManager.UnregisterEntryPoint();
                    ServiceManager = null;
                }

                ResetModelSelection();
                ApplicabilityDisplayInfo = string.Empty;

                // Wait blocks this thread until the preview update has run on the UI dispatcher.
                Application.Current.Dispatcher.InvokeAsyncChecked("UpdatePreviewApplicability", this.UpdatePreviewApplicabilityWithTimeDelay,
                DispatcherPriority.Normal).Wait();
            }
            OnWorkWithCsModelFinished();
        }

        /// <summary>
        /// Does nothing when the record is invalid. A parse or load failure is logged, and
        /// OnHostedModelerStartFailed is then run on the UI dispatcher while this thread waits.
        /// </summary>
        private void StartHostedModeler()
        {
            if (HostedModelerRecord.IsValid(ServiceInputParam.HostedModeler))
            {
                try
                {
                    HostedModelerRecord record = HostedModelerRecord.Parse(ServiceInputParam.HostedModeler);
                    RunHostedService(record.AssemblyPath, record.TypeName, ServiceInputParam);
                }
                catch (Exception ex)
                {
                    logger.LogError("Hosted modeler could not be started", ex);
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(OnHostedModelerStartFailed)).Wait();
                }
            }
        }

        private void RunHostedService(string assemblyPath, string typeName, IServiceInputParam serviceInput)
        {
            // Assembly.CreateInstance returns null when the type is not found. The cast then
            // yields null, and the CreateModel call throws, which StartHostedModeler catches.
            IServiceEntryPoint entryPoint = (IServiceEntryPoint)Assembly.LoadFrom(Path.GetFullPath(assemblyPath)).CreateInstance(typeName);
            UnityContainer container = new UnityContainer();
            // ContainerControlledLifetimeManager makes the aggregator a singleton within this
            // container. It is separate from the controller's eventAggregator, so modeller events
            // stay inside the hosted container.
            container.RegisterType(typeof(IEventAggregator), typeof(EventAggregator), new ContainerControlledLifetimeManager());
            IEventAggregator modelerEventAggregator = container.Resolve<IEventAggregator>();
            container.RegisterInstance<IMprlManager>(MprlManager);
            container.RegisterInstance<Window>(Constant.HostedServiceUIConstant.StartupAppWindow, GetStartupWindow());
            // The subscription and registrations come before CreateModel, so the entry point can
            // resolve them and any model change it raises while it is created is received.
            modelerEventAggregator.GetEvent<ModelerModelChangeEvent>().Subscribe(OnModelerModelChanged);
            container.RegisterInstance<IServiceInputParam>(serviceInput);
            IModel model = entryPoint.CreateModel(container, null, null, null);
            HostedContainer = container;

            // The new container is announced on the controller's own aggregator, so other
            // listeners in the startup app can reach the hosted modeller's services.
            HostedModelerEvent modelerEvent = eventAggregator.GetEvent<HostedModelerEvent>();
            HostedModelerEventArg eventArg = new HostedModelerEventArg();
            eventArg.Container = container;
            modelerEvent.Publish(eventArg);

            ModelerEventSubscriber handler = new ModelerEventSubscriber(ServiceInputParam, ServiceManager);
            eventAggregator.GetEvent<HostedModelerEventType>().Subscribe(handler);
            // Completes the shared workflow here as well, so a successful start through the retry
            // path also runs OnWorkWithCsModelFinished from this method.
            OnWorkWithCsModelFinished();
        }
    }
}
