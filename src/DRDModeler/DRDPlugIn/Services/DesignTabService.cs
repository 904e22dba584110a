/*
 * Handles the design tab's commands by turning each one into editor, plugin or drawing-setup
 * calls. The wall, pane and tendon-region handlers hand work to another component through
 * callbacks, so their results arrive in a second method. The pane and tendon-region paths put the
 * web-service pipe into a new Unity container, run a tendon calculation, and send each non-empty
 * tendon polyline back through the plugin to create walls or regions in the editor. Cross-section
 * results load region items, which become material regions. The load commands create actions
 * against the current calc case, the geometry commands select items by type GUID, and the
 * calculation commands act on every calc case id.
 */
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.GeometricItems;
using SyneLin.Prestress.DataContract;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using DRDModeler.DRDPlugIn._00_Main.Service;
using DRDModeler.DRDPlugIn.Design.Loads.Wrapper;
using DRDModeler.DRDPlugIn.Design.Wrapper.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Unity;

namespace DRDModeler.DRDPlugIn.Services
{
    public partial class DesignTabService : DRDTabServiceBase<DRDEditorWr, DRDDrawingSetupWr>,
                                    IDesignTabService
    {
        #region actions
        #region Wall

        /// <summary>
        /// Creates the wall from the library data, then selects the template tree node for the
        /// combination of the most recent calc case.
        /// </summary>
        private void LineWallCommand_WsExecuted(LibItemData d)
        {
            Editor.CreateWall(null, d);
            // Last() throws InvalidOperationException when CalcCases is empty, so this handler
            // needs at least one calc case.
            var lastCalcCase = Editor.Loads.CalcCases.Last();
            // IsUls picks the node type: the ULS combination GUID when it is true, otherwise the
            // SLS one.
            Guid typeGuid = IsUls(Editor.Loads.CalcCases.Last())
                ? DRDTypeIds.DataULSCombinationItemGuid : DRDTypeIds.DataSLSCombinationItemGuid;

            var drawingSetup = GetTemplateDrawingSetup();
            int calcCaseId = lastCalcCase.Id;
            // The tree item is keyed by the type GUID plus the calc case id as a string, so id 7
            // gives the key "7".
            drawingSetup.SelectTreeItem(TemplateFactory.Create(typeGuid, calcCaseId.ToString()));
        }
        #endregion

        #region Pane
        /// <summary>
        /// A null pipe ends the command quietly; nothing is calculated or created.
        /// </summary>
        private void PaneQualitySettingsCommand_WsExecuted(IWsPipe service)
        {
            if (service == null)
            {
                return;
            }

            // Each run gets its own container, so the tendon calculation resolves only the pipe
            // passed in here.
            var container = new UnityContainer();
            container.RegisterInstance<IWsPipe>(service);

            // OnPaneTendonsCalculated receives the result.
            TendonCalculation.Run(container, OnPaneTendonsCalculated, null);
        }

        /// <summary>
        /// Each tendon polyline is rebuilt and sent to the plugin as a wall, with its number
        /// carried along in Item2.
        /// </summary>
        private void OnPaneTendonsCalculated(TendonResultData ret)
        {
            // A null result, a null TendonResult, null tuples and polylines without segments are
            // skipped, so none of them reaches the plugin.
            if (ret != null)
            {
                if (ret.TendonResult != null)
                {
                    foreach (Tuple<Polyline, double> poly in ret.TendonResult)
                    {
                        if (poly != null)
                        {
                            if (poly.Item1.Segments != null)
                            {
                                if (poly.Item1.Segments.Any())
                                {
                                    // The new polyline holds new instances of the arc and ellipse
                                    // segment types, built from their vertices.
                                    var poly2 = new Polyline();
                                    for (int i = 0; i < poly.Item1.Segments.Count; i++)
                                    {
                                        var seg = poly.Item1.Segments[i];
                                        Segment newSeg = null;
                                        switch (seg.Type)
                                        {
                                            case SegmentType.RetangularArc:
                                                // Arc segments are built from their first two
                                                // vertices.
                                                newSeg = new RetangularArc(seg.Vertices[0], seg.Vertices[1]);
                                                break;
                                            case SegmentType.ArcWithFixedCenter:
                                                newSeg = new ArcWithFixedCenter(seg.Vertices[0], seg.Vertices[1]);
                                                break;
                                            case SegmentType.QuarterEllipse:
                                                // A quarter ellipse needs five vertices (indices 0
                                                // to 4), and each must be present.
                                                newSeg = new QuarterEllipse(seg.Vertices[0], seg.Vertices[1],
                                                    seg.Vertices[2], seg.Vertices[3], seg.Vertices[4]);
                                                break;
                                            default:
                                                // Any other segment type is added as the same
                                                // instance, not rebuilt.
                                                newSeg = seg;
                                                break;
                                        }

                                        poly2.Segments.Add(newSeg);
                                    }

                                    // The rebuilt polyline is paired with the original tuple's
                                    // second value.
                                    var data = Tuple.Create(poly2, poly.Item2);
                                    // OnPaneRegionCreated gets the plugin's result and creates
                                    // regions from it.
                                    Plugin.CreateWallFromTendon(data, OnPaneRegionCreated);
                                }
                            }
                        }
                    }

                    // The log entry is written once per result after the loop, not once per
                    // polyline, and only when TendonResult is non-null.
                    string typeName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    ideaLogger.LogDebug(LogMessage.Build(typeName, "", "", null, 0), null, null);
                }
            }
        }

        /// <summary>
        /// A null result from the plugin creates nothing. The name and description passed on are
        /// empty.
        /// </summary>
        private void OnPaneRegionCreated(LibItemData d)
        {
            if (d != null)
            {
                Editor.CreateRegions(null, "", "", d);
            }
        }
        #endregion

        #region Cross-Section
        /// <summary>
        /// Each region component with data has its items loaded by the plugin, and
        /// ResolveProcessSupplement handles what comes back.
        /// </summary>
        private void CrossSectionCommand_WsExecuted(List<RegionComponent> ret)
        {
            // A null list logs nothing, while an empty list still writes the debug entry.
            if (ret != null)
            {
                foreach (var r in ret)
                {
                    if (r.Data != null)
                    {
                        Plugin.LoadRegionItems(r.Data, ResolveProcessSupplement);
                    }
                }

                string typeName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                ideaLogger.LogDebug(LogMessage.Build(typeName, "", "", null, 0), null, null);
            }
        }

        /// <summary>
        /// Creates one material region for each returned item, with an empty name and description.
        /// </summary>
        private void ResolveProcessSupplement(List<LibItemData> d)
        {
            if (d != null)
            {
                if (d.Count > 0)
                {
                    // Only the first item is created as concrete. The loop switches to steel after
                    // the first call, so three items give Concrete, Steel, Steel.
                    string name = "";
                    MaterialType materialType = MaterialType.Concrete;
                    string description = "";
                    foreach (var item in d)
                    {
                        Editor.CreateMaterialRegion(null, name, description, materialType, item);
                        name = "";
                        materialType = MaterialType.Steel;
                        description = "";
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the pane command but calls RunForRegions, and its results go
        /// to OnTendonRegionsCalculated.
        /// </summary>
        private void TendonRegionCommand_WsExecuted(IWsPipe service)
        {
            if (service == null)
            {
                return;
            }

            var container = new UnityContainer();
            container.RegisterInstance<IWsPipe>(service);

            TendonCalculation.RunForRegions(container, OnTendonRegionsCalculated, null);
        }

        /// <summary>
        /// Unlike the pane path, each non-empty tuple is passed to the plugin unchanged and no
        /// segment is rebuilt. The plugin result then goes to LineCmmand_WsExecuted.
        /// </summary>
        private void OnTendonRegionsCalculated(TendonResultData ret)
        {
            if (ret != null)
            {
                if (ret.TendonResult != null)
                {
                    foreach (Tuple<Polyline, double> poly in ret.TendonResult)
                    {
                        if (poly != null)
                        {
                            if (poly.Item1.Segments != null)
                            {
                                if (poly.Item1.Segments.Any())
                                {
                                    Plugin.CreateRegionFromTendon(poly, LineCmmand_WsExecuted);
                                }
                            }
                        }
                    }

                    string typeName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    ideaLogger.LogDebug(LogMessage.Build(typeName, "", "", null, 0), null, null);
                }
            }
        }

        /// <summary>
        /// Same as OnPaneRegionCreated: only a non-null result creates regions, with an empty name
        /// and description.
        /// </summary>
        private void LineCmmand_WsExecuted(LibItemData d)
        {
            if (d != null)
            {
                Editor.CreateRegions(null, "", "", d);
            }
        }
        #endregion

        #region Influence Lines
        /// <summary>
        /// A null result or null contracts shows the failure message. The method then goes on to
        /// the command-type check regardless.
        /// </summary>
        private void CreateInfluenceLinesSelfModificationCommand_WsExecuted(SelfModifResult b)
        {
            if (b == null || b.SelfModifContracts == null)
            {
                System.Windows.MessageBox.Show(Properties.Resources.SelfModificationFailed, null);
            }

            // Influence lines are created only when the current command type is the ULS
            // combination.
            if (ResolveCommandType() == DRDType.DataUlsCombination)
            {
                Editor.CreateInfluenceLines();
            }
        }
        #endregion

        #region Loads

        #region Point Load

        /// <summary>
        /// Creates a point load in the calc case that the template drawing setup has selected, then
        /// shows it.
        /// </summary>
        private void CreatePointLoadCommand_ExecuteAction()
        {
            var currentLoadCaseId = GetTemplateDrawingSetup().CurrentLoadCaseId;
            // -1 means no load was created, and ShowLoads is skipped in that case.
            int newId = -1;
            // FirstOrDefault gives null when no calc case has the current id, and that null is
            // passed on as the selected item.
            var selectedItem = Editor.Loads.CalcCases.FirstOrDefault(c => c.Id == currentLoadCaseId);
            var pattern = GetCurrCommand(DRDesignCmdTypes.CreatePointLoadCommandGuid);

            // When a current command pattern exists, the action is created from it directly.
            // Otherwise the library command runs and its callback creates the load.
            if (pattern != null)
            {
                newId = Editor.CreateAction(pattern, selectedItem, DRDesignCmdTypes.CreatePointLoadCommandGuid.ToString(), string.Empty, null);
            }
            else
            {
                // The lambda writes newId, so the check below sees the new id only if the callback
                // has run by that point.
                Plugin.ExecuteLibCommand(DRDesignCmdTypes.CreatePointLoadCommandGuid, "", d => newId = CreatePointLoad(d, selectedItem));
            }

            if (newId != -1)
            {
                GetTemplateDrawingSetup().ShowLoads(newId);
            }
        }

        #endregion

        #region Line Load
        /// <summary>
        /// Follows the same steps as the point-load command, using the line-load GUID and
        /// CreateLineLoad.
        /// </summary>
        private void CreateLineLoadCommand_ExecuteAction()
        {
            var currentLoadCaseId = GetTemplateDrawingSetup().CurrentLoadCaseId;
            int newId = -1;
            var selectedItem = Editor.Loads.CalcCases.FirstOrDefault(c => c.Id == currentLoadCaseId);
            var pattern = GetCurrCommand(DRDesignCmdTypes.CreateLineLoadCommandGuid);
            if (pattern != null)
            {
                newId = Editor.CreateAction(pattern, selectedItem, DRDesignCmdTypes.CreateLineLoadCommandGuid.ToString(), string.Empty, null);
            }
            else
            {
                // This branch runs only when pattern is null, so CreateLineLoad receives null for
                // it.
                Plugin.ExecuteLibCommand(DRDesignCmdTypes.CreateLineLoadCommandGuid, "", d => newId = CreateLineLoad(d, pattern, selectedItem));
            }
            if (newId != -1)
            {
                GetTemplateDrawingSetup().ShowLoads(newId);
            }
        }

        #endregion
        #endregion

        #region Geometry

        #region Wall

        /// <summary>
        /// Selects every geometry item whose type GUID is a wall, 1D member, frame joint or
        /// opening, then adds the tree extension at the parent group.
        /// </summary>
        private void WallCommand_WsExecuted()
        {
            foreach (GeomWr element in Editor.Geometry.Items)
            {
                if (!element.TypeGuid.Equals(DRDesignCmdTypes.CreateWallCommandGuid)
                    && !element.TypeGuid.Equals(DRDesignCmdTypes.CreateMember1DCommandGuid)
                    && !element.TypeGuid.Equals(DRDesignCmdTypes.CreateFrameJointCommandGuid)
                    && !element.TypeGuid.Equals(DRDesignCmdTypes.CreateOpeningCommandGuid))
                {
                    // Items of any other type are skipped and stay unselected.
                    continue;
                }
                AddToSelection(element.Id);
            }
            (treeService as DRDTreeService).AddExtension(DRDTreeService.DescriptorPosition.ParentGroup);
        }
        #endregion

        #region Supports

        /// <summary>
        /// Selects distributed point supports, point supports, fixing devices, hangings and line
        /// supports, then adds the tree extension at the parent group.
        /// </summary>
        private void SupportsCommand_WsExecuted()
        {
            foreach (GeomWr element in Editor.Geometry.Items)
            {
                if (!element.TypeGuid.Equals(DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid)
                    && !element.TypeGuid.Equals(DRDesignCmdTypes.CreatePointSupportCommandGuid)
                    && !element.TypeGuid.Equals(DRDesignCmdTypes.CreateFixingDeviceCommandGuid)
                    && !element.TypeGuid.Equals(DRDesignCmdTypes.CreateHangingCommandGuid)
                    && !element.TypeGuid.Equals(DRDesignCmdTypes.CreateLineSupportCommandGuid))
                {
                    continue;
                }
                AddToSelection(element.Id);
            }

            (treeService as DRDTreeService).AddExtension(DRDTreeService.DescriptorPosition.ParentGroup);
        }
        #endregion

        #region Bearing Plates

        /// <summary>
        /// Selects bearing-plate materials, rectangular bearing plates and partially loaded areas,
        /// then adds the tree extension at the parent group.
        /// </summary>
        private void BearingPlatesCommand_WsExecuted()
        {
            foreach (GeomWr element in Editor.Geometry.Items)
            {
                if (!element.TypeGuid.Equals(DRDesignCmdTypes.CreateBearingPlateMaterialCommandGuid)
                    && !element.TypeGuid.Equals(DRDesignCmdTypes.CreateRectBearingPlateCommandGuid)
                    && !element.TypeGuid.Equals(DRDesignCmdTypes.CreatePartiallyLoadedAreaCommandGuid))
                {
                    continue;
                }
                AddToSelection(element.Id);
            }

            (treeService as DRDTreeService).AddExtension(DRDTreeService.DescriptorPosition.ParentGroup);
        }
        #endregion

        #endregion

        #region Calculation

        /// <summary>
        /// Passes the ids of every calc case in collection order. With no calc cases the list is
        /// empty.
        /// </summary>
        private void CalculateAllCasesCommand_Execute()
        {
            Editor.CalculateCases(Editor.Loads.CalcCases.Select(o => o.Id).ToList());
        }

        private void ClearAllResultsCommand_Execute()
        {
            // Clears results for the same full list of calc case ids that
            // CalculateAllCasesCommand_Execute calculates.
            Editor.ClearResults(Editor.Loads.CalcCases.Select(o => o.Id).ToList());
        }

        #endregion

        #endregion
    }
}
