/*
 * Runs the connection check module against the Redux store. It sends the project and connection
 * point when an item runs, writes edited connection state out through a data-contract updater, and
 * saves incoming data contracts only when the store's state id has changed. RunItemFromDir records
 * the project file path and its last-write-time stamp before the base run. Each time the current
 * item changes, StoreEditedConnection is queued on the UI dispatcher and compares the stamp again.
 * If the stamp differs, it reopens the project file and dispatches AddEditedConnection. Store must
 * be assigned before any method that reads it is called.
 */
using GALVENO.StructModel.Structure;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin;
using SyneLin.ConnectionBuilder;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Public;
using PrideZa.Store.Actions;
using PrideZa.Store.Actions.Plugin;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using PrideZa.Store.States.EditorStates;
using PrideZa.Structure.Services;
using Redux;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Threading;
using Unity;

#nullable enable

namespace PrideZa.Store.Helpers
{
    /// <summary>
    /// ConnectionAutomationClientGRPC.
    /// </summary>
    public class ConnectionAutomationClientGRPC : ConnectionModuleGRPC, IConnControlService, ICheckModule<IConnectionPoint>, IConnDataContractUpdate, IDisposable
    {
        /// <summary>
        /// Factory used to reopen the project file as a repository when a change is detected.
        /// </summary>
        private readonly ILibEntityReposFactory libEntityReposFactory;
        /// <summary>
        /// Project file path recorded by RunItemFromDir; GetLibEntityHash reads this path.
        /// </summary>
        private string libEntityFileName;
        /// <summary>
        /// Baseline stamp from GetLibEntityHash, compared in StoreEditedConnection to detect writes
        /// to the project file.
        /// </summary>
        private string libEntityHash;

        public ConnectionAutomationClientGRPC(ILibEntityReposFactory libEntityReposFactory)
        {
            this.libEntityReposFactory = libEntityReposFactory;
        }

        public IStore<State> Store { get; set; }

        /// <summary>
        /// Define Connection Mode
        /// </summary>
        /// <returns></returns>
        protected override uint GetUserMode()
        {
            return 8519904u;
        }

        /// <summary>
        /// Builds Connection Data Contract
        /// </summary>
        /// <param name="connectionWorkingDir"></param>
        /// <returns>ConModeler.Data.ConDataContract</returns>
        public ConDataContract? GetConnectionDataContract(string connectionWorkingDir)
        {
            return PrideZa.Helpers.ConnectionDataContractExtensions.GetConnectionDataContract(connectionWorkingDir);
        }

        protected override int RunItemFromDir(IIdeaProject project, IConnectionPoint connectionPoint, bool useExistingTempData)
        {
            // The working directory is the folder that contains the project file. The
            // null-forgiving operator assumes ProjectFullName has a directory part.
            string sourceProjectWorkingDir = project.AspectOptions.ProjectFullName.DirName()!;
            var taskParam = new ModuleStartParam<IConnectionPoint>();
            taskParam.SetProject(project);
            taskParam.SetItem(connectionPoint);
            this.SendMethodAsync(sourceProjectWorkingDir, taskParam);

            // The path and the baseline stamp are captured before the base run, so a later
            // StoreEditedConnection only reacts to writes made after this point.
            this.libEntityFileName = project.AspectOptions.ProjectFullName;
            this.libEntityHash = GetLibEntityHash();

            return base.RunItemFromDir(project, connectionPoint, useExistingTempData);
        }

        /// <summary>
        /// IBlobStorageProvider
        /// </summary>
        /// <returns></returns>
        protected IBlobStorageProvider? GetProjectBlobStorageProvider()
        {
            return Store.GetState().GetProject().GetBlobStorageProvider(SyneLin.Constants.ConnectionBlobStorageProvider);
        }

        public void WriteEditedConToTemp(State currentState, IConnectionPoint cp)
        {
            IIdeaLogger checkModuleLogger = CheckModuleGrpc<IConnectionPoint>.checkModuleLogger;
            checkModuleLogger.Trace(string.Format("Received state, '{0}' - connection point {1} ",
                                                        currentState?.GetHashCode(),
                                                        cp?.Name));

            // The updater is built from the project and this client, which also implements
            // IConnDataContractUpdate.
            var updater = new PrideZa.Helpers.ConnectionDataContractUpdater(currentState.GetProject(), this);

            // A fresh container is bootstrapped on each call and disposed when the save finishes,
            // so no registrations carry over between calls.
            using (var unityC = new UnityContainer())
            {
                ContainerBootstrapper.Bootstrap(unityC);
                var conFactory = unityC.Resolve<ConnectionCommandFactory>();
                var cpProvider = new SelfConnectionEditorContextProvider();
                var commandFactory = new LibCommandFactory(unityC, conFactory);
                // The context provider is registered before SaveStateToXml, so anything resolved
                // from the container during the save can obtain it.
                unityC.RegisterInstance<IConnectionEditorContextProvider>(cpProvider);
                currentState.SaveStateToXml(updater, cpProvider, commandFactory, cp);
            }

            // Update runs only after SaveStateToXml has returned and the temporary container has
            // been disposed.
            updater.Update();
        }

        public void UpdateConnectionData(string connectionWorkingDir, ConDataContract connectionData)
        {
            State? currentState = this.Store.GetState();
            Guid currentStateId = currentState.GetConnectionState().XmlFileSettings.Id;

            // An unchanged XmlFileSettings.Id makes repeat calls no-ops. Example: two calls with
            // the same store state save the contract once; the second call returns here.
            if (currentStateId == this.StateId)
            {
                return;
            }

            // The new id is stored before the save, so a save that throws still leaves this state
            // id marked as handled.
            this.StateId = currentStateId;

            CheckModuleGrpc<IConnectionPoint>.checkModuleLogger.Trace("ConnectionAutomationCheckEngineClientGRPC::UpdateConnectionData for " + connectionWorkingDir + " - state changed");

            PrideZa.Helpers.ConnectionDataContractExtensions.SaveConnectionDataContract(connectionWorkingDir, connectionData);

            string currentWorkingDir = this.CurrentWorkingDir;

            // Results are cleaned only when the updated directory is the current one, compared
            // case-insensitively. An empty or null current directory leaves them untouched.
            if (!string.IsNullOrEmpty(currentWorkingDir))
            {
                if (string.Equals(connectionWorkingDir, currentWorkingDir, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.ConnectionResults.Clean();
                }
            }
        }

        protected override Guid GetCurrentStateId()
        {
            State? currentState = this.Store.GetState();
            // This reads the same id that UpdateConnectionData compares against StateId.
            Guid currentStateId = currentState.GetConnectionState().XmlFileSettings.Id;
            return currentStateId;
        }

        protected override string GetCurrentWorkingDir(IIdeaProject project, IConnectionPoint connectionPoint, bool useExistingTempData)
        {
            return GetWorkingDir(project, connectionPoint, useExistingTempData);
        }

        protected override void OnCurrentItemChanged()
        {
            // BeginInvoke queues the work on the WPF UI thread at Normal priority and returns
            // without waiting for it to run.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(StoreEditedConnection));
        }

        /// <summary>
        /// Read libEntity file and compute Hash
        /// </summary>
        /// <returns></returns>
        private string GetLibEntityHash()
        {
            // A missing file yields an empty string. If the file then appears, its stamp differs
            // from the empty baseline and StoreEditedConnection dispatches.
            if (!File.Exists(this.libEntityFileName))
            {
                return string.Empty;
            }

            DateTime lastLastWriteTime = new FileInfo(this.libEntityFileName).LastWriteTimeUtc;
            // The "hash" is the file's UTC last-write time, formatted with the current culture's
            // default date and time format.
            return lastLastWriteTime.ToString();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Makes repeated Dispose calls do nothing after the first, which only writes a debug line.
        /// </summary>
        private bool disposedValue;
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    var id = this.GetHashCode();

                    Debug.WriteLine("#" + id + " " + "~~~~~~ DISPOSING ConnectionAutomationClientGRPC ~~~~~~");
                }

                disposedValue = true;
            }
        }

        private void StoreEditedConnection()
        {
            // SetModified runs on every current-item change, whether or not the project file
            // changed.
            this.SetModified();

            string currentHash = GetLibEntityHash();

            if (!string.Equals(currentHash, this.libEntityHash))
            {
                // The baseline is updated before the repository is opened, so the same file stamp
                // is not dispatched twice.
                this.libEntityHash = currentHash;
                var project = Store.GetState().GetProject();
                // The repository is opened from the project's blob storage provider and file. It
                // is disposed as soon as Dispatch returns, so the reducer handling
                // AddEditedConnection must finish its use of XmlDataAccess during that call.
                using (ILibEntityRepository repository = this.libEntityReposFactory.CreateFromFile(project.AspectOptions.BlobStorageProvider, project.ProjectFile.FullName))
                {
                    Store.Dispatch(new AddEditedConnection(new XmlDataAccess(repository)));
                }
            }
        }
    }
}
