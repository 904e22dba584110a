/*
 * Opens a project file into the application store, sending it through a version dialog when the
 * file needs attention. OpenProject closes any active plugin, then asks the project service for a
 * version check and the project updater for an update. Only when both pass does OpenProjectFile
 * load the file, validate tapered design members and dispatch the open action together with the
 * validation issues. In the version dialog, Yes upgrades the project after writing a numbered
 * backup copy beside it, No reopens it without the member and plugin check, and any other answer
 * does nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.Configuration;
using CI.ProjectData;
using SyneLin;
using SyneLin.Services.MprlBuilder;
using SyneLin.Services.ProjectService;
using SyneLin.Services.ProjectService.MemberUI;
using SyneLin.WsLibCssService;
using PrideZa.Plugin;
using PrideZa.Public;
using Prism.Events;
using Prism.Services.Dialogs;
using GALVENO.Services.NonConformity;
using StructuralModelTools.Services;
using PrideZa.Store.States;
using PrideZa.Store.Services;
using PrideZa.Store.Actions;
using PrideZa.SettingsStore.SharedSettingsFactory;
using PrideZa.ProjectModel;
using PrideZa.SMember.Services;
using Redux;
using PrideZa.Store;
using PrideZa.Services;
using PrideZa.Extensions;
using CI.Units;
using GALVENO.Services.Concrete;
using CI.Common.CheckMember;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Events;
using PrideZa;
namespace ValroTra
{
    internal class PathSettings
    {
        /// <summary>
        /// Appended to backup file names, and also used to recognise an existing backup name: that
        /// name is cut off from this suffix onward before the suffix is added again.
        /// </summary>
        private const string BackupSuffix = "-backup";
        private readonly IProjectService _projectService;
        private readonly IDialogService _dialogService;
        private readonly ISharedSettingsFactory _sharedSettingsFactory;
        private readonly ITaperedMemberValidationService _taperedMemberValidationService;
        private readonly IPresentationService _presentationService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IStore<State> _store;
        private readonly IBIMPluginClient<IApplicationBIM> _plugin;
        private readonly IProjectUpdater _projectUpdater;
        public PathSettings(IProjectService projectService, IDialogService dialogService, ISharedSettingsFactory sharedSettingsFactory, ITaperedMemberValidationService taperedMemberValidationService, IPresentationService presentationService, IEventAggregator eventAggregator, IStore<State> store, IBIMPluginClient<IApplicationBIM> plugin, IProjectUpdater projectUpdater)
        {
            _projectService = projectService;
            _dialogService = dialogService;
            _sharedSettingsFactory = sharedSettingsFactory;
            _taperedMemberValidationService = taperedMemberValidationService;
            _presentationService = presentationService;
            _eventAggregator = eventAggregator;
            _store = store;
            _plugin = plugin;
            _projectUpdater = projectUpdater;
        }

        /// <summary>
        /// Stops at the first failing step. An outdated version hands control to the dialog
        /// callback, and a false result from the updater ends the call without opening anything.
        /// </summary>
        public void OpenProject(string projectPath)
        {
            // The plugin is closed before any check, so it stays closed even when the project then
            // fails to open.
            ClosePlugins();
            if (_projectService.CheckVersion(projectPath) != VersionCheckStatus.UpToDate)
            {
                ShowVersionDialog(projectPath);
                return;
            }
            if (!_projectUpdater.UpdateProject(projectPath, _dialogService))
            {
                return;
            }
            OpenProjectFile(projectPath);
        }

        /// <summary>
        /// Returns the plugin service's IsCAD answer. A missing service, or an ArgumentException or
        /// NotSupportedException from IsCAD, counts as ready; any other exception reaches the
        /// caller.
        /// </summary>
        private bool IsPluginApplicationReady()
        {
            if (_plugin.Service == null)
            {
                return true;
            }
            try
            {
                return _plugin.Service.IsCAD();
            }
            catch (ArgumentException)
            {
                return true;
            }
            catch (NotSupportedException)
            {
                return true;
            }
        }

        /// <summary>
        /// Copies without overwriting; GetBackupPath picks a path that did not exist when it was
        /// checked.
        /// </summary>
        private static void CreateBackup(string projectPath)
        {
            File.Copy(projectPath, GetBackupPath(projectPath));
        }

        private static string GetBackupPath(string projectPath)
        {
            string fileName = Path.GetFileNameWithoutExtension(projectPath);
            string extension = Path.GetExtension(projectPath);
            string directory = Path.GetDirectoryName(projectPath);
            // The extension is kept, so "Beam.ideaCon" backs up to
            // "Beam-backup.ideaCon", then "Beam-backup1.ideaCon", "Beam-backup3.ideaCon" once those exist. Stripping the
            // suffix first makes backing up "Beam-backup1" reuse the "Beam-backup" series instead
            // of giving "Beam-backup1-backup".
            IEnumerable<string> source = GetBackupCandidates(RemoveFrom(fileName, BackupSuffix) + BackupSuffix)
                .Select(candidate => Path.Combine(directory, candidate + extension));
            // First stops at the first free candidate. If all 129 candidates already exist, the
            // iterator itself throws InvalidOperationException.
            return source.First(path => !File.Exists(path));
        }

        /// <summary>
        /// Cuts text at the first case-insensitive match of value, so "Beam-BACKUP3" with "-backup"
        /// gives "Beam". Text without a match is returned unchanged.
        /// </summary>
        private static string RemoveFrom(string text, string value)
        {
            int num = text.IndexOf(value, StringComparison.OrdinalIgnoreCase);
            return (num == -1) ? text : text.Substring(0, num);
        }

        private static IEnumerable<string> GetBackupCandidates(string baseName)
        {
            yield return baseName;
            // Only odd numbers from 1 to 255 are tried, which gives 128 numbered names after the
            // bare one.
            for (int i = 1; i < 256; i += 2)
            {
                yield return string.Format("{0}{1}", baseName, i);
            }
            throw new InvalidOperationException("There is not supported number of files in the directory.");
        }

        /// <summary>
        /// Reads the saved unit system name. A null, empty or unrecognised setting falls back to SI
        /// instead of failing.
        /// </summary>
        private static EUnitSystem GetUnitSystem()
        {
            if (!Enum.TryParse(Properties.Settings.Default.UnitSystem, out EUnitSystem result))
            {
                result = EUnitSystem.SI;
            }
            return result;
        }

        /// <summary>
        /// skipCheck is true only on the dialog's No path. It bypasses the member and plugin check
        /// and is also passed on to OpenProjectAction.
        /// </summary>
        private void OpenProjectFile(string projectPath, bool skipCheck = false)
        {
            if (!skipCheck)
            {
                bool flag = false;
                IIdeaProject ideaProject = _projectService.LoadProject(projectPath);
                try
                {
                    // The project is loaded only for this check, and the finally block disposes it
                    // even if the check throws.
                    flag = HasNoMembers(ideaProject);
                }
                finally
                {
                    if (ideaProject != null)
                    {
                        ideaProject.Dispose();
                    }
                }
                // A project that has 1D members while the plugin reports not ready is sent to the
                // version dialog. A memberless project never queries the plugin, because of the
                // short-circuit.
                if (!flag && !IsPluginApplicationReady())
                {
                    ShowVersionDialog(projectPath);
                    return;
                }
            }
            EUnitSystem eUnitSystem = GetUnitSystem();
            OpenProjectAction openProjectAction = new OpenProjectAction(_projectService, _sharedSettingsFactory, projectPath, eUnitSystem, skipCheck);
            // The action's Model is read for validation before the action is dispatched, so the
            // issues describe the model being opened.
            IEnumerable<INonConformityIssue> nonConformityIssues = _taperedMemberValidationService.Validate(openProjectAction.Model.Items.GetContainer<IDesignMember>());
            // Batching the open action with the issues puts both into the store in a single
            // dispatch.
            _store.Dispatch(new BatchAction(openProjectAction, NonConformitiesActionCreators.SetIssues(nonConformityIssues)));
            _presentationService.ShowWorkspace();
            _eventAggregator.GetEvent<CloseBackstageEvent>().Publish();
        }

        private void ClosePlugins()
        {
            if (_store.GetState().ActivePlugin != null)
            {
                _store.Dispatch(new ClosePluginAction());
            }
        }

        /// <summary>
        /// True when the model has no IMember1D items at all; this decides whether the plugin check
        /// runs.
        /// </summary>
        private static bool HasNoMembers(IIdeaProject project)
        {
            return !project.Database.Model.Items.GetContainer<IMember1D>().Any();
        }

        private void ShowVersionDialog(string projectPath)
        {
            _dialogService.ShowDialog("ProjectVersionDialog", null, result => OnVersionDialogClosed(result, projectPath));
        }

        private void OnVersionDialogClosed(IDialogResult dialogResult, string projectPath)
        {
            // Cancel, and any result other than Yes or No, leave the project unopened.
            ButtonResult buttonResult = dialogResult.Result;
            if (buttonResult != ButtonResult.Cancel)
            {
                switch (buttonResult)
                {
                    case ButtonResult.Yes:
                        UpgradeProject(projectPath);
                        break;
                    case ButtonResult.No:
                        OpenWithoutCheck(projectPath);
                        break;
                }
            }
        }

        private void OpenWithoutCheck(string projectPath)
        {
            OpenProjectFile(projectPath, skipCheck: true);
        }

        /// <summary>
        /// Reads the project data, the project info and whether any concrete data exists, then
        /// disposes the loaded project. The settings are built afterwards from the values already
        /// read.
        /// </summary>
        private void UpgradeProject(string projectPath)
        {
            IProjectData projectData;
            ProjectInfo projectInfo;
            bool flag = false;
            IIdeaProject ideaProject = _projectService.LoadProject(projectPath);
            try
            {
                // First throws InvalidOperationException when the model holds no IProjectData,
                // which stops the upgrade before any backup is made.
                projectData = ideaProject.Database.Model.Items.GetContainer<IProjectData>()
                    .First();
                projectInfo = ideaProject.ProjectInfo;
                flag = ideaProject.Database.Model.Items.GetContainer<IProjectDataConcrete>()
                    .Any();
            }
            finally
            {
                if (ideaProject != null)
                {
                    ideaProject.Dispose();
                }
            }
            ProjectSettingsCBT projectSettingsCBT = new ProjectSettingsCBT();
            projectSettingsCBT.ModelInformation = projectInfo.ModelInformation;
            projectSettingsCBT.InputData = projectData.InputData;
            projectSettingsCBT.OutputPorts = projectInfo.OutputPorts;
            projectSettingsCBT.Sections = projectData.Sections;
            projectSettingsCBT.Materials = projectData.Materials;
            projectSettingsCBT.Members = projectInfo.Members;
            // Any IProjectDataConcrete item marks the project as concrete; otherwise it is treated
            // as steel.
            projectSettingsCBT.MaterialType = flag ? MaterialType.Concrete : MaterialType.Steel;
            // The backup is written before the upgrade action is dispatched, so if copying throws,
            // the upgrade never runs.
            CreateBackup(projectPath);
            EUnitSystem eUnitSystem = GetUnitSystem();
            _store.Dispatch(new UpgradeProjectAction(_projectService, _sharedSettingsFactory, projectSettingsCBT, projectPath, projectInfo.ProjectName, projectInfo.Author, projectInfo.Description, eUnitSystem));
            _eventAggregator.GetEvent<CloseBackstageEvent>().Publish();
        }
    }
}
