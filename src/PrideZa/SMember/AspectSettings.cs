/*
 * Shows in the 3D scene the parts joined by the general weld at the connection priority chosen in
 * the setup. ExecuteTask first removes the items it added on the previous run, which it tracks in
 * the shared cache list, and then finds which design member holds the selected priority. For a
 * general weld, CalculatingDisplay rebuilds the steel model with the priorities collected up to
 * the selected one. It then resolves the weld's member references through a connection script
 * engine and adds a selected WeldedPartVM for each reference that resolves to a plate.
 */
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using SyneLin;
using SyneLin.Connections.Data;
using SyneLin.Connections.Structure;
using SyneLin.ConnectionBuilder;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMember
{
    internal class AspectSettings : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // The cache is the only record of what this task put into the target, so clearing it
            // here keeps each run from stacking its items on top of those from the run before.
            if (cache.Count > 0)
            {
                target.RemoveItems(cache);
                cache.Clear();
            }
            // A priority of zero or below selects no connection, so the scene is left empty after
            // the cleanup above.
            if (setup.Connection.Priority > 0)
            {
                ConnectionCmdData conData = null;
                int desMemberId = -1;
                foreach (IDesignMemberOperations dm in source.DesignMembers)
                {
                    // The first design member that holds command data with the selected priority
                    // wins, and later members are not searched.
                    conData = dm.GetConnectionData().FirstOrDefault(cd => (cd as ConnectionCmdData)?.Priority == setup.Connection.Priority) as ConnectionCmdData;
                    if (conData != null)
                    {
                        desMemberId = dm.GetId();
                        break;
                    }
                }
                if (conData == null)
                {
                    return;
                }

                // Other kinds of connection data add nothing to the scene.
                if (conData is MemberGeneralWeldData general)
                {
                    CalculatingDisplay(general, desMemberId, source, setup, target, cache);
                }
            }
        }

        private void CalculatingDisplay(MemberGeneralWeldData weldData, int memberId, IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            int desMemberId = memberId;
            IIdeaProject project = source.Project;
            source.StructureData.GetModel();
            IMaterialFactory materialLibrary = new MaterialFactoryProvider(project.ServiceInputParam.ProjectData.Materials, null, MaterialFactoryProvider.CreateDefaultSettings()).Factory;
            StructModelContext context = new StructModelContext(source.StructuralModel, materialLibrary)
            {
                AnalysisModels = source.Settings.Design.AnalysisModels,
                ClashCheckTypes = source.Settings.Design.ClashCheckTypes
            };
            IList<IDesignMemberOperations> designMembers = source.DesignMembers;
            // Maps each member id to its command data keyed by priority; ToDictionary throws if
            // two members share an id or if one member has two entries with the same priority.
            Dictionary<int, ConnectionPropData> connectionProps = designMembers.ToDictionary(a => a.GetId(), a => new ConnectionPropData
            {
                Connections = a.GetConnectionData().OfType<ConnectionCmdData>().ToDictionary(cd => cd.Priority, cd => cd)
            });
            SteelMemberModelBuilderParam builderParam = new SteelMemberModelBuilderParam
            {
                Context = context,
                ConnectionProps = connectionProps,
                IncludeModifications = source.ModelType == StructureModelType.Include || source.ModelType == StructureModelType.IncludeOnly,
                IncludeOnlyModifications = source.ModelType == StructureModelType.IncludeOnly
            };
            // Sorting by member id fixes the order in which priorities land in usedIds. For
            // example, with selected priority 3 and a member whose data yields 1, 5, 3, 4, the
            // loop adds 1 and 3: it skips 5 and stops at 3. The same priority can be added once
            // for each member.
            SortedDictionary<int, ConnectionPropData> connectionPropsById = new SortedDictionary<int, ConnectionPropData>(connectionProps);
            List<int> usedIds = new List<int>();
            // Collects each member's connection priorities in dictionary order up to the selected
            // one. Priorities after the selected one are skipped for every member.
            foreach (ConnectionPropData propData in connectionPropsById.Values)
            {
                foreach (KeyValuePair<int, ConnectionCmdData> pair in propData.Connections)
                {
                    if (pair.Value.Priority > setup.Connection.Priority)
                    {
                        continue;
                    }
                    usedIds.Add(pair.Value.Priority);
                    if (pair.Value.Priority == setup.Connection.Priority)
                    {
                        break;
                    }
                }
            }
            builderParam.UsedPriorities = usedIds;
            SteelStructureModel model = setup.ModelBuilder.Build(project, source.StructureData, source.StructureData.GetModel(), source.StructureData.Settings, builderParam) as SteelStructureModel;
            IMemberInSubstructureModel thisMemberInModel = model.Geometry.MembersInSubstructure.FirstOrDefault(a => a.DesignMember.Id == desMemberId);
            // The engine resolves references against the selected member as it sits in the freshly
            // built model.
            ConnectionScriptEngine connectionScriptEngine = new ConnectionScriptEngine(context, thisMemberInModel);
            try
            {
                // A primary member reference is shown whenever it is set, and the preferred one
                // only when the weld is placed on the secondary side.
                if (weldData.PrimaryMemberId != null)
                {
                    object primaryMemberId = connectionScriptEngine.GetObject(weldData.PrimaryMemberId);
                    // A reference that resolves to nothing or to a non-plate object adds no item.
                    if (primaryMemberId != null && primaryMemberId is SyneLin.Connections.Model.IPlate plate)
                    {
                        WeldedPartVM scope = new WeldedPartVM();
                        scope.Part = plate;
                        scope.IsSelected = true;
                        target.AddItem(scope);
                        // Each added item also goes into the cache, so the next run can remove it.
                        cache.Add(scope);
                    }
                }
                if (weldData.PreferredMemberId != null && weldData.Side == GeneralWeldPlacement.Secondary)
                {
                    object primaryMemberId = connectionScriptEngine.GetObject(weldData.PreferredMemberId);
                    if (primaryMemberId != null && primaryMemberId is SyneLin.Connections.Model.IPlate plate)
                    {
                        WeldedPartVM scope = new WeldedPartVM();
                        scope.Part = plate;
                        scope.IsSelected = true;
                        target.AddItem(scope);
                        cache.Add(scope);
                    }
                }
            }
            finally
            {
                // Disposal runs in finally, so the engine is released even when resolving a
                // reference throws.
                connectionScriptEngine?.Dispose();
            }
        }
    }
}
