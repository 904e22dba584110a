/*
 * Exports the connection points of the currently open line, either into one EC file or into a
 * directory, and the command parameter chooses which. The constructor subscribes to the store so
 * that CanExecute is queried again whenever the open line changes. Execute opens a file or folder
 * picker. The chosen path arrives in a callback, which reads the store again, passes the
 * connection points, project and connection state to the export service, and then logs the outcome
 * with the number of points. Exceptions raised inside Execute's try block go to the error handler
 * with default solutions.
 */
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Store;
using PrideZa.Store.Actions.Plugin;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using PrideZa.Services;
using PrideZa.AppErrorHandler.Interfaces;
using GALVENO.UI.Common.Commands;
using GALVENO.UI.Common.Dialogs;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using PrideZa.AppErrorHandler;

namespace PrideZa.Commands
{
    public partial class ExportConnectionCommand : CommandBase
    {
        private readonly IStore<State> _store;
        private readonly IErrorHandler _errorHandler;
        private readonly IDialogService _dialogService;
        private readonly IFileFolderDialogService _fileFolderDialogService;
        private readonly IConnectionExportService _connectionExportService;
        private readonly IBIMPluginClient<IApplicationBIM> _pluginHosting;

        public ExportConnectionCommand(
            IStore<State> store,
            IErrorHandler errorHandler,
            IDialogService dialogService,
            IFileFolderDialogService fileFolderDialogService,
            IConnectionExportService connectionExportService,
            IBIMPluginClient<IApplicationBIM> pluginHosting)
        {
            _store = store;
            _errorHandler = errorHandler;
            _dialogService = dialogService;
            _fileFolderDialogService = fileFolderDialogService;
            _connectionExportService = connectionExportService;
            _pluginHosting = pluginHosting;

            // DistinctUntilChanged compares only the OpenLine value. Edits elsewhere in the state
            // therefore do not call RaiseCanExecuteChanged, but a switch to another open line
            // does.
            _store.DistinctUntilChanged(s => s.OpenLine())
                  .Subscribe(OnStateChanged);
        }

        /// <summary>
        /// The logger is a settable property, not a constructor argument. Execute and both
        /// callbacks call it without a null check, so it must be assigned before the command runs.
        /// </summary>
        public IIdeaLogger IdeaLogger { get; set; }

        private void OnStateChanged(State state)
        {
            RaiseCanExecuteChanged();
        }

        public override bool CanExecute(object parameter)
        {
            // The parameter "Connections" (matched case-insensitively) enables the command when
            // there is at least one connection point. Any other parameter, including null, needs
            // at least two. Example: with exactly one point, the EC-file export is enabled and the
            // directory export is disabled.
            int count = GetConnectionPointItemIds().OfType<IConnectionPoint>().Count();

            var paramString = parameter as string;
            if (paramString != null && string.Equals(paramString, "Connections", StringComparison.OrdinalIgnoreCase))
            {
                return count > 0;
            }

            return count > 1;
        }

        public override void Execute(object parameter)
        {
            try
            {
                GrowlService.SetUserActive();

                var paramString = parameter as string;
                // The same parameter test as in CanExecute picks the export mode, so "Connections"
                // means a single EC file and everything else means a directory.
                if (paramString != null && string.Equals(paramString, "Connections", StringComparison.OrdinalIgnoreCase))
                {
                    IdeaLogger.Info(string.Format("Export of connections to EC file {0}", "started"));
                    // When no dialog service was injected, the null-conditional call skips the
                    // dialog and nothing is exported. A null file inside the callback also skips
                    // both the export and its log entry.
                    _fileFolderDialogService?.GetFile(PrideZa.CheckbotPlugin.Strings.EXPORT_CONNECTION_FILE_TITLE, PrideZa.CheckbotPlugin.Strings.EXPORT_CONNECTION_FILE_FORMAT, file =>
                    {
                        if (file != null)
                        {
                            IdeaLogger.Trace("Exporting connections to file " + file);
                            // The connection points and the state are read inside the callback, so
                            // they reflect the store at the moment a file has been chosen.
                            IEnumerable<IConnectionPoint> connectionPoints = GetConnectionPointItemIds().OfType<IConnectionPoint>();
                            State state = _store.GetState();
                            _connectionExportService.ExportConnectionToEcFile(
                                connectionPoints,
                                file,
                                state.GetProject(),
                                state.GetConnectionState());

                            IdeaLogger.LogExportStatus(state, "Exported connections to EC file", "Export of connections to EC file", _pluginHosting.ControlService, connectionPoints.Count());
                        }
                    });
                }
                else
                {
                    IdeaLogger.Info(string.Format("Export of connections to directory {0}", "started"));
                    // The directory branch hands the chosen path to OnExportDirectorySelected
                    // instead of using an inline callback.
                    _fileFolderDialogService?.GetDirectory(string.Empty, WzdStrings.EXPORT_CONNECTION_DIR, OnExportDirectorySelected);
                }
            }
            catch (Exception ex)
            {
                _errorHandler.Handle(
                   IdeaLogger,
                   ex,
                   "Command.ExportConnectionCommand.Execute.UndefinedError",
                   errorHandlingParameters: new ErrorHandlingParameters { Solutions = ErrorSolutions.Default });
            }
        }

        private IEnumerable<IModelItem> GetModelItems()
        {
            State state = _store.GetState();
            return state.GetConnectionState().GetModelItems(state.OpenLine());
        }

        private void OnExportDirectorySelected(string dir)
        {
            // A null directory exports nothing. Otherwise this mirrors the EC-file branch, but
            // calls ExportConnectionToCascade with the directory.
            if (dir != null)
            {
                IdeaLogger.Trace("Exporting connections to directory " + dir);
                IEnumerable<IConnectionPoint> connectionPoints = GetConnectionPointItemIds().OfType<IConnectionPoint>();
                State state = _store.GetState();
                _connectionExportService.ExportConnectionToCascade(
                    connectionPoints,
                    dir,
                    state.GetProject(),
                    state.GetConnectionState());

                IdeaLogger.LogExportStatus(state, "Exported connections to directory", "Export of connections to directory {0}", _pluginHosting.ControlService, connectionPoints.Count());
            }
        }
    }
}
