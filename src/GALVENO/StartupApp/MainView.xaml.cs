/*
 * Nested helper classes for MainViewController, each holding fields that must be assigned before
 * its single method runs as a callback. The wizard continuation builds a connected model, loads
 * downloaded results into the model's containers, adds combination inputs and then hands the
 * wizard to the callback. The other classes wait on a modeler task, create a model from the
 * owner's project file, or store the last used path.
 */
using System;
using System.Windows;
using System.Threading.Tasks;
using SyneLin.Controls;
using SyneLin.WsBase;
using SyneLin.StructModel.Libraries.ConstructionStage;
using CI.Common;
using GALVENO.StructModel.Loading;
using DataModel = CI.DataModel;
using GALVENO.Services.Common;
using PrideZa.Diagnostics.Checks;
using Sentry;
using App;

namespace GALVENO.StartupApp
{
    public partial class MainViewController : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// Holds the owner, the finished wizard and the callback passed the wizard once all steps
        /// succeed.
        /// </summary>
        private sealed class WizardContinuation
        {
            public MainViewController owner;
            public SyneLin.Wizard.BIMWizardVM wizard;
            public Action<object> callback;

            internal void OnWizardCompleted(WizardArgs args)
            {
                // Only a true result runs the steps below; any other result skips generation and
                // never calls the callback.
                if (args.Result == true)
                {
                    ContainerItem containerItem = null;
                    IResultClass resultClass = null;
                    EventHandler handler = null;
                    // containerItem is passed by ref, so this call may replace it; resultClass and
                    // handler go in as null.
                    BIMExchanger.GenerateConnectedByStiffnessModel(owner.mainViewVM, owner.mainViewVM.ServiceEntryPoint, wizard.AllItems.GetItems(wizard.Project.ItemType), wizard.User, wizard.Project, ref containerItem, resultClass, handler, false, true);
                    CI.DataModel.IContainer<ICombiInput> combiInputs = owner.mainViewVM.ServiceEntryPoint.Model.GetContainer<ICombiInput>();
                    CI.DataModel.IContainer<IConstructionStage> constructionStages = owner.mainViewVM.ServiceEntryPoint.Model.GetContainer<IConstructionStage>();
                    // Loads results from the wizard's downloaded file into the combination and
                    // construction-stage containers read just above.
                    bool loaded = BIMExchanger.LoadResultsFromDownloadedFileFor3d(owner.mainViewVM, owner.mainViewVM.ServiceEntryPoint, combiInputs, constructionStages, wizard.DownloadedFile, false, true);
                    CI.DataModel.IContainer<IResultClass> resultClasses = owner.mainViewVM.ServiceEntryPoint.Model.GetContainer<IResultClass>();
                    ResultClassProviderData resultClassProvider = owner.mainViewVM.ServiceEntryPoint.GetResultClassProvider();
                    // The wizard's DeleteUnusedCombinations choice is passed through to decide how
                    // existing combinations are treated.
                    bool added = owner.mainViewVM.ServiceEntryPoint.AddCombiInputs(wizard.DeleteUnusedCombinations, combiInputs, resultClasses, resultClassProvider, true);
                    callback(wizard);
                }
            }
        }

        private sealed class LoadResultContinuation
        {
            public Task<HostedModelerResult> resultTask;

            internal void WaitForResult()
            {
                // Blocks until resultTask finishes, then converts its DialogResult to a
                // MessageBoxResult.
                MessageBoxResult result = TaskExtensionWithUiThreadChecks.GetResultOnNonUiThread<HostedModelerResult>(resultTask).DialogResult.ToMessageBoxResult();
            }
        }

        private sealed class EntryPointLauncher
        {
            public MainViewController owner;
            public IServiceEntryPoint serviceEntryPoint;

            internal void StartService()
            {
                // Uses the owner's projectFile; the remaining three arguments are null.
                CI.DataModel.IModel model = serviceEntryPoint.CreateModel(owner.projectFile, null, null, null);
            }
        }

        private sealed class PathSaveClosure
        {
            public string path;
            public MainViewController owner;

            internal void SavePath()
            {
                try
                {
                    // A null or empty path leaves the saved setting unchanged.
                    if (!string.IsNullOrEmpty(path))
                    {
                        owner.settings.SaveLastPath(path);
                    }
                }
                catch (Exception e)
                {
                    // Any exception thrown while saving is logged with an empty message and not
                    // rethrown.
                    SentryId eventId = owner.logger.LogError(string.Empty, e, null);
                }
            }
        }
    }
}
