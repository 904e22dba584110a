/*
 * Computes the next report-settings state for a Redux-style store: Invoke matches the action type,
 * clones state.ReportSettingsState, edits the clone and returns it, while unmatched actions get
 * the incoming instance back unchanged. Settings profiles live in a map keyed by profile Id, with
 * SelectedProfileId naming the active one, and most actions edit only that profile. Project
 * created and opened actions instead adopt the state carried by the action and just refresh its
 * project information. A grouping action rebuilds the connection part of the report tree through
 * RefreshTree, which calls ProcessGroup recursively and ProcessConnection for each group's
 * connections, reusing nodes taken from the incoming state.
 */
using CI.ProjectData;
using GALVENO.StructModel.Structure;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionChecks.Factories;
using PrideZa.ConnectionChecks.Facade;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.SharedSettings.Providers;
using PrideZa.Store.Actions;
using PrideZa.Store.ProjectItemsGrouping;
using PrideZa.Store.ReportSettings;
using PrideZa.Store.ReportSettings.ReportNodes;
using PrideZa.Store.Reducers.Common;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using System.Collections;
using PrideZa.ConnectionChecks.Extensions;
using Redux;
using System.Collections.Generic;
using System.Linq;
using PrideZa.Store.Helpers;

namespace PrideZa.Store.Reducers
{
    public class ReportSettingReducer
    {
        /// <summary>
        /// Shared by all instances; each handled action is logged at debug level by its type name,
        /// except project created, project opened and connection grouping.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ccm.store.reducer.reportsetting");

        /// <summary>
        /// Used only by the connection grouping branch to obtain sorted connection groups.
        /// </summary>
        private readonly IConGroupSortService _conGroupSortService;
        /// <summary>
        /// Source of the default tree for a new profile, of the stored report data pulled on fetch,
        /// and of project item settings for newly created connection and group nodes.
        /// </summary>
        private readonly ISharedSettingsProvider _sharedSettingsProvider;

        public ReportSettingReducer(IConGroupSortService conGroupSortService, ISharedSettingsProvider sharedSettingsProvider)
        {
            _conGroupSortService = conGroupSortService;
            _sharedSettingsProvider = sharedSettingsProvider;
        }

        /// <summary>
        /// Most branches read ReportSettings[SelectedProfileId] through the indexer with no
        /// existence check, so SelectedProfileId must already be a key of the map.
        /// </summary>
        public ReportSettingsState Invoke(State state, IAction action)
        {
            switch (action)
            {
                case EditProjectDataAction editProjectDataAction:
                    ideaLogger.LogDebug(nameof(EditProjectDataAction));
                    ReportSettingsState editProjectState = state.ReportSettingsState.Clone();
                    UpdateProjectInformation(editProjectDataAction.NewProjectData, editProjectState);
                    return editProjectState;

                case IncludeSelectedConnectionsInReportAction includeSelectedConnectionsInReportAction:
                    ideaLogger.LogDebug(nameof(IncludeSelectedConnectionsInReportAction));
                    ReportSettingsState includeState = state.ReportSettingsState.Clone();
                    ideaLogger.LogDebug($"{nameof(IncludeSelectedConnectionsInReportAction)} {includeSelectedConnectionsInReportAction.SelectedItemsInReportEnum.ToString()}");
                    // Only the selected profile's include mode changes; other profiles in the
                    // clone keep theirs.
                    includeState.ReportSettings[includeState.SelectedProfileId].SelectedItemsInReport = includeSelectedConnectionsInReportAction.SelectedItemsInReportEnum;
                    return includeState;

                case SelectItemsAction selectItemsAction:
                    ideaLogger.LogDebug(nameof(SelectItemsAction));

                    // Only the SELECTED include mode reacts to a selection; in any other mode the
                    // case breaks and the incoming state is returned as is.
                    if (state.ReportSettingsState.ReportSettings[state.ReportSettingsState.SelectedProfileId].SelectedItemsInReport == SelectedItemsInReportEnum.SELECTED)
                    {
                        ReportSettingsState selectState = state.ReportSettingsState.Clone();

                        var selectedIds = selectItemsAction.SelectedItems
                            .Where(x => x.IsType<IConnectionPoint>())
                            .Select(x => x.Id)
                            .ToList();

                        // The selected profile in the result is replaced with Clone() of the
                        // incoming state's profile.
                        IReportSettings newReportSettings = state.ReportSettingsState.ReportSettings[state.ReportSettingsState.SelectedProfileId].Clone();
                        selectState.ReportSettings[selectState.SelectedProfileId] = newReportSettings;
                        return selectState;
                    }
                    break;

                case ProjectCreatedAction projectCreatedAction:
                    List<int> connectionIds = state.Storage.ConnectionPoints?
                        .Select(x => x.Key)
                        .ToList() ?? new List<int>();

                    // The action's own state replaces the current one instead of a clone, so
                    // report settings held before the project was created are discarded.
                    ReportSettingsState projectCreatedState = projectCreatedAction.ReportSettingsState;
                    ReportSettings.ReportSettings newSettings = projectCreatedState.CurrentReportSettings as ReportSettings.ReportSettings;
                    // Project data from the new project's input parameters is written into every
                    // profile of the adopted state.
                    UpdateProjectInformation(projectCreatedAction.Project.ServiceInputParam.ProjectData, projectCreatedState);
                    return projectCreatedState; 

                case ProjectOpenedAction projectOpenedAction:
                    List<int> projectOpenConnectionIds = state.Storage.ConnectionPoints?
                        .Select(x => x.Key)
                        .ToList() ?? new List<int>();

                    // As on project creation, the opened project's state is adopted whole and only
                    // its project information is refreshed.
                    ReportSettingsState projectOpenState = projectOpenedAction.ReportSettingsState;
                    ReportSettings.ReportSettings projectOpenedReportSettings = projectOpenState.CurrentReportSettings as ReportSettings.ReportSettings;
                    UpdateProjectInformation(projectOpenedAction.Project.ServiceInputParam.ProjectData, projectOpenState);
                    return projectOpenState;

                // The action carries no data; grouping None and sorting by Node are fixed in the
                // call below.
                case SetConnectionGroupingAction _:
                    ReportSettingsState setConGroupSortingState = state.ReportSettingsState.Clone();
                    IReportSettings newReportSortSettings = state.ReportSettingsState.CurrentReportSettings;
                    IReportSettings oldReportSortSettings = setConGroupSortingState.CurrentReportSettings;
                    ConGroupSortResult conGroupSortResult = _conGroupSortService.CreateSortedGroups(state, ConnectionGroupingOptions.None, ConnectionSortingOptions.Node);
                    // By parameter position, the clone's current profile is the tree RefreshTree
                    // rebuilds, and the incoming state's current profile is where it looks up
                    // connection and group nodes to reuse.
                    RefreshTree(conGroupSortResult, state.ConnectionsState, oldReportSortSettings, newReportSortSettings);
                    return setConGroupSortingState;

                case ChangeTypeOfReportAction changeTypeOfReportAction:
                    ideaLogger.LogDebug(nameof(ChangeTypeOfReportAction));
                    ReportSettingsState changeState = state.ReportSettingsState.Clone();
                    ideaLogger.LogDebug($"{nameof(ChangeTypeOfReportAction)} {nameof(changeTypeOfReportAction.TypeOfReport)}:{changeTypeOfReportAction.TypeOfReport.ToString()}");
                    changeState.ReportSettings[changeState.SelectedProfileId].TypeOfReport = changeTypeOfReportAction.TypeOfReport;
                    return changeState;

                case SelectReportSettingsProfileAction selectReportSettingsProfileAction:
                    ideaLogger.LogDebug(nameof(SelectReportSettingsProfileAction));
                    ReportSettingsState selectProfileState = state.ReportSettingsState.Clone();
                    // An unknown profile Id leaves the selection as it was; the clone is still
                    // returned.
                    if (selectProfileState.ReportSettings.ContainsKey(selectReportSettingsProfileAction.ReportSettings.Id))
                    {
                        ideaLogger.LogDebug($"{nameof(SelectReportSettingsProfileAction)} set profile {selectReportSettingsProfileAction.ReportSettings.ProfileName} of Id: {selectReportSettingsProfileAction.ReportSettings.Id}");
                        selectProfileState.SelectedProfileId = selectReportSettingsProfileAction.ReportSettings.Id;
                    }
                    return selectProfileState;

                case DeleteReportSettingsAction deleteReportSettingsAction:
                    ideaLogger.LogDebug(nameof(DeleteReportSettingsAction));
                    ReportSettingsState deleteProfileState = state.ReportSettingsState.Clone();
                    if (deleteProfileState.ReportSettings.ContainsKey(deleteReportSettingsAction.ReportSettings.Id))
                    {
                        ideaLogger.LogDebug($"{nameof(DeleteReportSettingsAction)} remove {deleteReportSettingsAction.ReportSettings.ProfileName} of Id: {deleteReportSettingsAction.ReportSettings.Id}");
                        deleteProfileState.ReportSettings.Remove(deleteReportSettingsAction.ReportSettings.Id);

                        // Removing the last profile would leave the state with nothing to select,
                        // so a default profile with Id 1 and the shared default tree is added and
                        // selected.
                        if (deleteProfileState.ReportSettings.Count == 0)
                        {
                            ideaLogger.LogDebug($"{nameof(DeleteReportSettingsAction)} add new default");
                            ReportSettings.ReportSettings reportSetting = new ReportSettings.ReportSettings() { Id = 1 };
                            reportSetting.SetDefaultTreeStructure(_sharedSettingsProvider);
                            
                            deleteProfileState.ReportSettings.Add(reportSetting.Id, reportSetting);
                            deleteProfileState.SelectedProfileId = reportSetting.Id;
                        }

                        // Checked after the default is added. Example: profiles {1, 2} with 2
                        // selected; deleting 2 leaves {1}, the selection still equals 2, so it
                        // moves to 1, the first entry enumerated.
                        if(deleteProfileState.SelectedProfileId == deleteReportSettingsAction.ReportSettings.Id)
                        {
                            ideaLogger.LogDebug($"{nameof(DeleteReportSettingsAction)} set  {deleteReportSettingsAction.ReportSettings.ProfileName} of Id: {deleteReportSettingsAction.ReportSettings.Id}");
                            deleteProfileState.SelectedProfileId = deleteProfileState.ReportSettings.First().Value.Id;
                        }
                    }
                    return deleteProfileState;

                case AddReportSettingsAction addReportSettingsAction:
                    ideaLogger.LogDebug(nameof(AddReportSettingsAction));
                    ReportSettingsState addProfileState = state.ReportSettingsState.Clone();
                    // A profile whose Id already exists is ignored and the selection stays put;
                    // otherwise the action's instance is stored and becomes selected.
                    if (!addProfileState.ReportSettings.ContainsKey(addReportSettingsAction.ReportSettings.Id))
                    {
                        ideaLogger.LogDebug($"{nameof(AddReportSettingsAction)} profile {addReportSettingsAction.ReportSettings.ProfileName} of Id: {addReportSettingsAction.ReportSettings.Id}");
                        addProfileState.ReportSettings.Add(addReportSettingsAction.ReportSettings.Id, addReportSettingsAction.ReportSettings);
                        addProfileState.SelectedProfileId = addReportSettingsAction.ReportSettings.Id;
                    }
                    return addProfileState;

                case ChangeGlobalReportSetupAction changeGlobalReportSetupAction:
                    ideaLogger.LogDebug(nameof(ChangeGlobalReportSetupAction));
                    ReportSettingsState changeGlobalReportSetupState = state.ReportSettingsState.Clone();
                    changeGlobalReportSetupState.CurrentReportSettings.ReportSetup = changeGlobalReportSetupAction.ReportSetup;
                    return changeGlobalReportSetupState;
                case  AddNodeReportSectionsAction addNodeReportSectionsAction:
                    ideaLogger.LogDebug(nameof(AddNodeReportSectionsAction));
                    ReportSettingsState addItemReportSectionsState = state.ReportSettingsState.Clone();
                    addItemReportSectionsState.CurrentReportSettings.AddNodeItem(
                        addNodeReportSectionsAction.ReportSettingNode,
                        addNodeReportSectionsAction.TreeGroupDescriptor,
                        addNodeReportSectionsAction.TreeDescriptorId,
                        addNodeReportSectionsAction.ReportSettingTreeGroup);
                    return addItemReportSectionsState;
                case ChangeNodeReportSectionsAction changeNodeReportSectionsAction:
                    ideaLogger.LogDebug(nameof(ChangeNodeReportSectionsAction));
                    ReportSettingsState changeNodeReportSectionsState = state.ReportSettingsState.Clone();
                    // Each node is handed to ChangeNodeItem in the order the action lists them.
                    foreach (var node in changeNodeReportSectionsAction.ReportSettingNodes)
                    {
                        changeNodeReportSectionsState.CurrentReportSettings.ChangeNodeItem(node);
                    }
                    return changeNodeReportSectionsState;
                case ChangeNodeReportSetupAction changeNodeReportSetupAction:
                    ideaLogger.LogDebug(nameof(ChangeNodeReportSetupAction));
                    // The node FindNode returns must implement IReportDataSetupNode, otherwise the
                    // as cast yields null and the assignment throws.
                    ReportSettingsState changeItemReportSetupState = state.ReportSettingsState.Clone();
                    (changeItemReportSetupState.CurrentReportSettings.FindNode(changeNodeReportSetupAction.ReportDataSetupNode) as IReportDataSetupNode).ReportSetup = changeNodeReportSetupAction.ReportSetup;
                    return changeItemReportSetupState;

                case FetchUpdatedReportSettingsAction _:
                    // update state from storage
                    ideaLogger.LogDebug(nameof(FetchUpdatedReportSettingsAction));
                    ReportSettingsState fetchReportSettingsState = state.ReportSettingsState.Clone();
                    // The stored report data is applied only to the current profile of the clone.
                    UpdateProjectReportSettings(_sharedSettingsProvider.GetAllReportData(), fetchReportSettingsState);
                    return fetchReportSettingsState;
            }

            return state.ReportSettingsState;
        }

        /// <summary>
        /// Mutates newState in place; callers pass either a fresh clone or the state carried by a
        /// project action. Each profile must contain a node with Id RP_ProjectData, as the lookup
        /// result is dereferenced directly.
        /// </summary>
        private static void UpdateProjectInformation(IProjectData newProjectData, ReportSettingsState newState)
        {
            foreach (var reportSettings in newState.ReportSettings)
            {
                ProjectInfoReportSetting projectInfoReportSetting = reportSettings.Value.FindNodeById<ProjectInfoReportSetting>("RP_ProjectData");
                projectInfoReportSetting.ProjectAuthor = newProjectData.Author;
                projectInfoReportSetting.ProjectName = newProjectData.ProjectName;
                projectInfoReportSetting.ProjectDescription = newProjectData.Description;
                projectInfoReportSetting.ProjectNumber = newProjectData.ProjectNo;
            }
        }
        /// <summary>
        /// Copies stored report data onto the current profile: report type and included items via
        /// converters, and language, code settings and project item settings onto the connections
        /// paragraph. All four nodes looked up by fixed Id are dereferenced, so each must exist.
        /// </summary>
        private void UpdateProjectReportSettings(Report updatedData, ReportSettingsState newState)
        {
            IReportSettings newStateReportSettings = newState.CurrentReportSettings;
            ConnectionParaphReportSetting connectionParaphReportSetting = newStateReportSettings.FindNodeById<ConnectionParaphReportSetting>("RP_Connections");
            ProjectInfoReportSetting projectInfoReportSetting = newStateReportSettings.FindNodeById<ProjectInfoReportSetting>("RP_ProjectData");
            ReportSettingNode softwareInfoReportSetting = newStateReportSettings.FindNodeById<ReportSettingNode>("RP_SoftwareInfo");
            ReportSettingNode theoreticalBackgroundReportSetting = newStateReportSettings.FindNodeById<ReportSettingNode>("RP_TheoreticalBackground");

            //General
            newStateReportSettings.TypeOfReport = Converters.ReportTypeToTypeOfReport.ConvertToTypeOfReport(updatedData.General.ReportType);
            newStateReportSettings.SelectedItemsInReport = Converters.ReportRangeTypeToSelectedItemsInReport.ConvertToTypeOfReport(updatedData.General.ItemsInReport);
            connectionParaphReportSetting.ReportSetup.LanguageInReport = updatedData.General.LanguageInReport;

            // The stored flags say what to include and the nodes store what to exclude, hence the
            // negation: SoftwareInfo false gives DisableInReport true.
            projectInfoReportSetting.DisableInReport = !updatedData.ReportData.ProjectData;
            connectionParaphReportSetting.CodeSettings = updatedData.ReportData.CodeSettings;
            softwareInfoReportSetting.DisableInReport = !updatedData.ReportData.SoftwareInfo;
            theoreticalBackgroundReportSetting.DisableInReport = !updatedData.ReportData.TheoreticalBackround;
            connectionParaphReportSetting.ReportSetup.ProjectItemSettings = updatedData.ProjectItemSettings;
        }
        /// <summary>
        /// Rebuilds the connection and group part of newSettings from a sort result, taking nodes
        /// from oldSettings where newSettings lacks them.
        /// </summary>
        private void RefreshTree(ConGroupSortResult conGroupSortResult, ConnectionsState connectionsState, IReportSettings newSettings, IReportSettings oldSettings)
        {
            ideaLogger.LogDebug($"Refreshing report settings tree with sorted connection groups.");
            ConnectionParaphReportSetting conParaph = newSettings.FindNodeById<ConnectionParaphReportSetting>("RP_Connections");
            ReportSettingTreeGroup resultsTreeGroups = newSettings.FindTreeGroup(conParaph);
            // Without the connections paragraph or its tree group there is nowhere to attach
            // nodes, so the settings are left untouched.
            if (conParaph == null || resultsTreeGroups == null)
            {
                ideaLogger.LogWarning($"Connection paragraph or tree group not found. Tree refresh aborted.");
                return;
            }
            // Keys are gathered into a list first so that the node collection is not changed while
            // it is being enumerated.
            var keysToRemove = newSettings.ReportSettingNodes
                    .Where(kvp => kvp.Value is ConnectionReportSetting || kvp.Value is GroupReportSetting)
                    .Select(kvp => kvp.Key)
                    .ToList();

            if (keysToRemove.Count > 0)
            {
                ideaLogger.LogDebug($"Removing {keysToRemove.Count} old connection/group nodes from ReportSettingNodes.");
                foreach (var key in keysToRemove)
                {
                    ideaLogger.LogTrace($"Removing ReportSettingNode: {key}");
                    newSettings.ReportSettingNodes.Remove(key);
                }
            }
            else
            {
                ideaLogger.LogDebug("No old connection/group nodes found to remove.");
            }

            ideaLogger.LogDebug("Clearing existing tree groups and connection references.");
            // The connections paragraph's tree group starts empty, so only the groups and
            // connections in the sort result end up under it.
            resultsTreeGroups.Items = new List<IReportSettingTreeItem>();

            // Throws InvalidCastException unless newSettings is the concrete ReportSettings type.
            ReportSettings.ReportSettings newReportSettings = (ReportSettings.ReportSettings)newSettings;

            // Groups go in before the loose top-level connections, and each group is handled
            // depth-first by ProcessGroup.
            foreach (SortedConGroup conGroup in conGroupSortResult.MainConnectionGroup.Groups)
            {
                ideaLogger.LogDebug($"Processing main group: {conGroup.Name} (Id: {conGroup.Id})");
                ProcessGroup(resultsTreeGroups, conGroup, connectionsState, newSettings, oldSettings);
            }

            if (conGroupSortResult.MainConnectionGroup.ConnectionIds.Count > 0)
            {
                ideaLogger.LogDebug($"Processing {conGroupSortResult.MainConnectionGroup.ConnectionIds.Count} top-level connections.");
                // ToDictionary maps each connection Id to its name from the connections state; a
                // repeated Id makes ToDictionary throw ArgumentException.
                ProcessConnection(resultsTreeGroups, newReportSettings, conGroupSortResult.MainConnectionGroup.ConnectionIds.ToDictionary(e=>e, f=> connectionsState.States[f].Name), oldSettings);
            }

            ideaLogger.LogDebug($"Tree refresh completed.");
        }

        /// <summary>
        /// Adds each listed connection to treeGroup unless currentSettings already holds a
        /// connection node with the same Id, so a connection is never added twice. Node Ids are the
        /// integer Ids as strings: connection 17 becomes "17".
        /// </summary>
        private void ProcessConnection(ReportSettingTreeGroup treeGroup, ReportSettings.ReportSettings currentSettings, IDictionary<int, string> connectionsIdsAndNames, IReportSettings oldSettings)
        {
            foreach (KeyValuePair<int, string> conIndex in connectionsIdsAndNames)
            {
                if (currentSettings.FindNodeById<ConnectionReportSetting>(conIndex.Key.ToString()) == null)
                {
                    // An existing node from the previous settings is reused before a new one is
                    // built.
                    ConnectionReportSetting connectionReportSetting = oldSettings.FindNodeById<ConnectionReportSetting>(conIndex.Key.ToString());
                    if(connectionReportSetting == null)
                    {
                        // A fresh node gets the connection's name and, when a provider exists,
                        // project item settings from the shared settings.
                        connectionReportSetting = new ConnectionReportSetting() { Id = conIndex.Key.ToString() };
                        connectionReportSetting.SetName(conIndex.Value);

                        if (_sharedSettingsProvider is not null)
                        {
                            connectionReportSetting.ReportSetup.ProjectItemSettings = ReportSetupDataFactory.GetProjectItemSettings(_sharedSettingsProvider);
                        }
                    }
                    // Attached as a connection node under the given tree group, keyed by the
                    // integer connection Id.
                    currentSettings.AddNodeItem(connectionReportSetting, ReportTreeItemType.ConnectionNode, conIndex.Key, treeGroup);
                }
            }
        }
        /// <summary>
        /// Finds or creates the report node and tree group for one sorted group under parent, fills
        /// it with the group's connections, then recurses into its subgroups with the new tree
        /// group as their parent.
        /// </summary>
        private void ProcessGroup(ReportSettingTreeGroup parent, SortedConGroup connectionGroup, ConnectionsState connectionsState, IReportSettings reportSettings, IReportSettings oldSettings)
        {
            ReportSettings.ReportSettings currentSettings = reportSettings as ReportSettings.ReportSettings;

            int groupId;
            // A sorted group with Id 0 maps straight to report node "0"; any other group takes its
            // Id from its first connection's state instead.
            if (connectionGroup.Id == 0)
            {
                groupId = 0;
            }
            else
            {
                ConnectionState firstConnectionState;
                // A non-zero group must have at least one connection, or First() throws
                // InvalidOperationException; an Id missing from the connection states raises the
                // KeyNotFoundException below.
                if (!connectionsState.States.TryGetValue(connectionGroup.ConnectionIds.First(), out firstConnectionState))
                    throw new KeyNotFoundException($"Connection with id {connectionGroup.ConnectionIds.First()} not found in connection states.");

                // Example: a sorted group with Id 5 whose first connection 12 has ConGroupStateId
                // 3 yields node Id "3". A null ConGroupStateId makes .Value throw
                // InvalidOperationException.
                groupId = firstConnectionState.ConGroupStateId.Value;
            }
            
            // The current settings are searched first and the previous settings second, matching
            // the order ProcessConnection uses.
            GroupReportSetting groupReportSetting = currentSettings.FindNodeById<GroupReportSetting>(groupId.ToString())
                ?? oldSettings.FindNodeById<GroupReportSetting>(groupId.ToString());
            ReportSettingTreeGroup treeGroup = currentSettings.FindTreeGroup(groupReportSetting);

            // A node that exists but has no tree group in the current settings is re-attached
            // under parent rather than recreated.
            if (groupReportSetting == null || treeGroup == null)
            {
                if (groupReportSetting == null)
                {
                    groupReportSetting = new GroupReportSetting() { Id = groupId.ToString() };
                    groupReportSetting.SetName(connectionGroup.Name);
                    if (_sharedSettingsProvider is not null)
                    {
                        groupReportSetting.ReportSetup.ProjectItemSettings = ReportSetupDataFactory.GetProjectItemSettings(_sharedSettingsProvider);
                    }
                }

                treeGroup = currentSettings.AddGroupItem(groupReportSetting, ReportTreeItemType.ConnectionsDesignGroup, groupId, parent);
            }

            // The group's own connections are placed before its subgroups are visited, so the tree
            // is filled depth-first.
            ProcessConnection(treeGroup, currentSettings, connectionGroup.ConnectionIds.ToDictionary(e => e, f => connectionsState.States[f].Name), oldSettings);
            foreach (SortedConGroup subGroup in connectionGroup.Groups)
            {
                ProcessGroup(treeGroup, subGroup, connectionsState, reportSettings, oldSettings);
            }
        }
    }
}
