/*
 * Builds the 2D scenes that show calculation results for the wall model: linear design stresses,
 * linear topology density, nonlinear topology reinforcement volume and area optimization. It also
 * has helpers that attach a legend to a scene and set up a 3D viewport. Each result method follows
 * the same path. It gets the model provider from CalcController and takes one typed result
 * provider from it. When results or active cases are missing, it returns a "not calculated" scene.
 * Otherwise it draws results into a new Scene2D and inserts the model drawing from
 * DRModel2DPresenter on top. GetDesignPresenterSetup turns the drawing setup into the presenter
 * setup these methods share. The topology density path relies on PrepareDataForTopologyPresenter
 * filling the Topo* members before they are drawn.
 */
using CI.GraphicModel;
using CI.GraphicModel.GeometryCreation;
using CI.GraphicModel.Mesh;
using DRDModeler.Properties;
using SyneLin.DRDesign.Calculation;
using SyneLin.DRDesign.ReinforcementGeneration;
using SyneLin.WsCommon;
using Sentry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using static SyneLin.DRDesign.ReinforcementGeneration.BarSetElement;
using CI.CommonUI.UserInteractions;
using System.Runtime.ExceptionServices;
using AnalysisModel;
using SyneLin.DRDesign;
using CI.SceneDrw2D;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignCalculator.Result;
using CI.DataModel;
using CI.LibrariesInfo;
using SyneLin.DRDesignCalculator;
using CI.GraphicModel.Connectivity.Factories;
using CI.Geometry3D;
using CI.Math.Extensions;
using static SyneLin.DRDesignCalculator.AnalysisModelCreator.BlockFormer;
using CI.CommonUI.PropertyServices.Browsable;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository, SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext
    {
        /// <summary>
        /// Draws linear design stresses for the chosen cases as arrows, elements or a hybrid of
        /// both, with the model drawn on top. The legend comes back through the out parameter and
        /// stays null when nothing is drawn.
        /// </summary>
        private Scene2D DesignReinforcementScene(IDRModel2D model2D, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, out Scene2D legend)
        {
            legend = null;
            if (model2D != null && model2D.Member != null)
            {
                var results = CalcController.GetModelProvider(model2D, true);

                var resultProvider = results.ResultProvider.GetResultLinear();
                // Only IDRCalcCase2D cases count here, and at least one of them must be active.
                // That guarantee keeps the FirstOrDefault fallback below from yielding null.
                if (resultProvider == null || !resultProvider.HasResult || !model2D.Cases.OfType<IDRCalcCase2D>().Any(c => c.IsActive))
                {
                    return DROveralResultPresenter.NotCalculatedScene(model2D, Resources.DRDNotCalculatedDesign, paletteSetting, 1, true);
                }

                Scene2D scene = new Scene2D();

                DRModel2DPresenterSetup drPresenterSetup = GetDesignPresenterSetup(dRDDrawingSetup, paletteSetting);

                // This default takes every IDRCalcCase2D, active or not. It is used when
                // DesignTypeCase is neither ForCurrent nor ForAll.
                IEnumerable<IDRCalcCase2D> activecalcCase = model2D.Cases.OfType<IDRCalcCase2D>();
                if (dRDDrawingSetup.DesignTypeCase == CaseCaseSelectType.ForCurrent)
                {
                    // An Id of 0, or an Id matching no case, falls back to the first active case.
                    // The check above ensures such a case exists.
                    if (dRDDrawingSetup.DesignCalcCaseId == 0 || !model2D.Cases.OfType<IDRCalcCase2D>().Any(c => c.Id == dRDDrawingSetup.DesignCalcCaseId))
                    {
                        activecalcCase = new List<IDRCalcCase2D>() { model2D.Cases.OfType<IDRCalcCase2D>().FirstOrDefault(c => c.IsActive) };
                    }
                    else
                    {
                        // Where is used instead of a single lookup, so cases sharing the same Id
                        // would all be drawn.
                        activecalcCase = model2D.Cases.OfType<IDRCalcCase2D>().Where(c => c.Id == dRDDrawingSetup.DesignCalcCaseId).ToList();
                    }
                }
                else if (dRDDrawingSetup.DesignTypeCase == CaseCaseSelectType.ForAll)
                {
                    activecalcCase = model2D.Cases.OfType<IDRCalcCase2D>().Where(it => it.IsActive).ToList();
                }

                // Only Wall2D parts go to the presenters, typed as a MemberPart2D list.
                var parts = model2D.Member.Parts.OfType<Wall2D>().ToList<MemberPart2D>();

                // NaN limits are written back into the setup object as 0, so the caller's setup is
                // changed too.
                if (double.IsNaN(dRDDrawingSetup.LimitPressureValue))
                {
                    dRDDrawingSetup.LimitPressureValue = 0;
                }

                if (double.IsNaN(dRDDrawingSetup.LimitTensionValue))
                {
                    dRDDrawingSetup.LimitTensionValue = 0;
                }

                // A limit is taken only when its flag is set, and the compression limit is
                // negated. For example, LimitPressureValue 5 with the Compression flag gives
                // minCompression -5.
                var maxTension = dRDDrawingSetup.DrawOptimizationResults.HasFlag(eDRSettingsOptimizationDraw.Tension) ? dRDDrawingSetup.LimitTensionValue : 0;
                var minCompression = -1 * (dRDDrawingSetup.DrawOptimizationResults.HasFlag(eDRSettingsOptimizationDraw.Compression) ? dRDDrawingSetup.LimitPressureValue : 0);
                // This switch matches exact values, so combined flags reach default and keep both
                // limits. With None, both bounds become double.MaxValue. With only Tension or only
                // Compression, the unused bound becomes double.MaxValue. For example,
                // Tension|Compression with limits 3 and 5 keeps maxTension 3 and minCompression
                // -5.
                switch (dRDDrawingSetup.DrawOptimizationResults)
                {
                    case eDRSettingsOptimizationDraw.None:
                        maxTension = double.MaxValue;
                        minCompression = double.MaxValue;
                        break;
                    case eDRSettingsOptimizationDraw.Tension:
                        minCompression = double.MaxValue;
                        break;
                    case eDRSettingsOptimizationDraw.Compression:
                        maxTension = double.MaxValue;
                        break;
                    default:
                        break;
                }

                // The factor is 1 in DesignInputFactor mode and 0.7 otherwise. Only the Hybrid
                // drawing uses it.
                double outerLayerFactor = drPresenterSetup.ReinforcementMode == ReinforcementMode.DesignInputFactor ? 1 : 0.7;

                // Any other DesignResultType draws no result and leaves legend null, but the model
                // drawing is still added.
                switch (dRDDrawingSetup.DesignResultType)
                {
                    case DesignPresentationType.Arrows:
                        {
                            // The boolean passed after DirectionScale is the inverse of
                            // DrawResultOnSegmentPart.
                            DRResult2DPresenter.DrawDesignStressTenzors(scene, model2D, resultProvider, parts, activecalcCase.ToList(), new System.Windows.Media.Matrix(), true, minCompression, maxTension, dRDDrawingSetup.DirectionScale, !drPresenterSetup.DrawResultOnSegmentPart, out legend);
                            break;
                        }
                    case DesignPresentationType.Elements:
                        {
                            DRResult2DPresenter.DrawDesignStress(scene, dRDDrawingSetup.DrawMainDirections, model2D, resultProvider, parts, new System.Windows.Media.Matrix(), activecalcCase.ToList<IDRCalcCase2D>(), minCompression, maxTension, dRDDrawingSetup.DirectionScale, !drPresenterSetup.DrawResultOnSegmentPart, out legend);
                            break;
                        }
                    case DesignPresentationType.Hybrid:
                        {
                            DRResult2DPresenter.DrawDesignStressHybrid(scene, model2D, resultProvider, parts, new System.Windows.Media.Matrix(), activecalcCase.ToList<IDRCalcCase2D>(), minCompression, maxTension, dRDDrawingSetup.DirectionScale, !drPresenterSetup.DrawResultOnSegmentPart, outerLayerFactor, out legend);
                            break;
                        }
                }

                // The model drawing is inserted after the results at scale 1, angle 0 and the
                // origin. It therefore shares the result coordinates and is drawn over them.
                Scene2D drawingScene = DRModel2DPresenter.DRModel2DScene(model2D, drPresenterSetup);
                scene.AddBlockInsert(drawingScene, 1, 0, new System.Windows.Point(0, 0), "", null, "");

                return scene;
            }

            // Reached when the model or its member is null. Unlike the branch above, this passes
            // ExceededScaleZ as the scale.
            return DROveralResultPresenter.NotCalculatedScene(model2D, Resources.DRDNotCalculatedDesign, paletteSetting, dRDDrawingSetup.ExceededScaleZ, true);
        }

        /// <summary>
        /// Draws the linear topology optimization density for the selected density step of the
        /// chosen cases, with input loads hidden.
        /// </summary>
        private Scene2D TopologyReinforcementScene(IDRModel2D model2D, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, out Scene2D legend)
        {
            legend = null;
            if (model2D != null && model2D.Member != null)
            {
                var results = CalcController.GetModelProvider(model2D, true);

                var resultProvider = results.ResultProvider.GetResultTopologyOptimization();
                // Unlike the design scene, any active case counts here, not only IDRCalcCase2D.
                if (resultProvider == null || !resultProvider.HasResult || !model2D.Cases.Any(c => c.IsActive))
                {
                    return DROveralResultPresenter.NotCalculatedScene(model2D, Resources.DRDNotCalculatedTopo, paletteSetting, dRDDrawingSetup.ExceededScaleZ, true);
                }
                Scene2D scene = new Scene2D();

                DRModel2DPresenterSetup drPresenterSetup = GetDesignPresenterSetup(dRDDrawingSetup, paletteSetting);
                // Input loads are switched off whatever the setup says.
                drPresenterSetup.DrawInputLoad = false;

                double outerLayerFactor = drPresenterSetup.ReinforcementMode == ReinforcementMode.DesignInputFactor ? 1 : 0.7;

                var parts = model2D.Member.Parts.OfType<Wall2D>().ToList<MemberPart2D>();

                // ActualTopoDensityIndex picks a position in each case's density list. If the list
                // is shorter, the first entry's Item2 is used. For example, index 3 with two
                // entries falls back to entry 0.
                int index = dRDDrawingSetup.ActualTopoDensityIndex;
                var densityIndexes = new List<int>();
                // With ForCurrent, the loop skips non-matching cases unless the Id is 0, adds one
                // index for the first accepted case, then stops. An Id of 0 therefore selects the
                // first active case, and an Id matching no active case leaves the list empty.
                // Otherwise, one index is added per active case, in case order.
                foreach (var activecalcCase in model2D.Cases.Where(c => c.IsActive))
                {
                    if (dRDDrawingSetup.DesignTypeCase == CaseCaseSelectType.ForCurrent)
                    {
                        if (activecalcCase.Id != dRDDrawingSetup.DesignCalcCaseId && dRDDrawingSetup.DesignCalcCaseId != 0)
                        {
                            continue;
                        }

                        var densityValues = resultProvider.GetCalcCaseDensityIndexes(activecalcCase.Id);
                        int densityIndex = densityValues.Count > index ? densityValues[index].Item2 : densityValues.FirstOrDefault().Item2;
                        densityIndexes.Add(densityIndex);
                        break;
                    }
                    else
                    {
                        var densityValues = resultProvider.GetCalcCaseDensityIndexes(activecalcCase.Id);
                        int densityIndex = densityValues.Count > index ? densityValues[index].Item2 : densityValues.FirstOrDefault().Item2;
                        densityIndexes.Add(densityIndex);
                    }
                }

                switch (dRDDrawingSetup.TopologyResultType)
                {
                    case TopologyPresentationType.Density:
                        // Envelope, which comes from the None flag in GetDesignPresenterSetup,
                        // draws no density here.
                        if (drPresenterSetup.TypeOfResult != TypeOfTopoResult.Envelope)
                        {
                            // This call fills TopoFemElements, TopoFemValues, TopoNodes and
                            // TopoPoints, which the drawing below reads. When it returns false,
                            // the empty scene is returned without the model drawing and with
                            // legend null.
                            if (!PrepareDataForTopologyPresenter(resultProvider, parts, new Matrix(), densityIndexes, !drPresenterSetup.DrawResultOnSegmentPart, drPresenterSetup.TypeOfResult))
                            {
                                return scene;
                            }

                            DRResult2DPresenter.DrawDesignTopoDensityCompressionTensionEnvelope(scene, model2D, TopoFemElements, TopoFemValues, TopoNodes, TopoPoints, outerLayerFactor, out legend);
                        }

                        break;
                    // Stress draws no result, so only the model drawing is added.
                    case TopologyPresentationType.Stress:
                        break;
                }

                Scene2D drawingScene = DRModel2DPresenter.DRModel2DScene(model2D, drPresenterSetup);
                scene.AddBlockInsert(drawingScene, 1, 0, new System.Windows.Point(0, 0), "", null, "");

                return scene;
            }

            return DROveralResultPresenter.NotCalculatedScene(model2D, Resources.DRDNotCalculatedTopo, paletteSetting, dRDDrawingSetup.ExceededScaleZ, true);
        }

        /// <summary>
        /// Draws the nonlinear topology reinforcement volume for the selected density step. Case
        /// and density selection work as in TopologyReinforcementScene. Input loads keep the
        /// setup's value, and no result-type switch applies.
        /// </summary>
        private Scene2D NonlinearTopologyReinforcementScene(IDRModel2D model2D, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, out Scene2D legend)
        {
            legend = null;
            if (model2D != null && model2D.Member != null)
            {
                var results = CalcController.GetModelProvider(model2D, true);

                var resultProvider = results.ResultProvider.GetResultTopoNonlinearOptimization();
                if (resultProvider == null || !resultProvider.HasResult || !model2D.Cases.Any(c => c.IsActive))
                {
                    return DROveralResultPresenter.NotCalculatedScene(model2D, Resources.DRDNotCalculatedTopo, paletteSetting, dRDDrawingSetup.ExceededScaleZ, true);
                }
                Scene2D scene = new Scene2D();

                DRModel2DPresenterSetup drPresenterSetup = GetDesignPresenterSetup(dRDDrawingSetup, paletteSetting);

                int index = dRDDrawingSetup.ActualTopoDensityIndex;
                var densityIndexes = new List<int>();
                foreach (var activecalcCase in model2D.Cases.Where(c => c.IsActive))
                {
                    if (dRDDrawingSetup.DesignTypeCase == CaseCaseSelectType.ForCurrent)
                    {
                        if (activecalcCase.Id != dRDDrawingSetup.DesignCalcCaseId && dRDDrawingSetup.DesignCalcCaseId != 0)
                        {
                            continue;
                        }

                        var densityValues = resultProvider.GetCalcCaseDensityIndexes(activecalcCase.Id);
                        int densityIndex = densityValues.Count > index ? densityValues[index].Item2 : densityValues.FirstOrDefault().Item2;
                        densityIndexes.Add(densityIndex);
                        break;
                    }
                    else
                    {
                        var densityValues = resultProvider.GetCalcCaseDensityIndexes(activecalcCase.Id);
                        int densityIndex = densityValues.Count > index ? densityValues[index].Item2 : densityValues.FirstOrDefault().Item2;
                        densityIndexes.Add(densityIndex);
                    }
                }

                var memberParts = model2D.Member.Parts.OfType<Wall2D>().ToList<MemberPart2D>();

                // Results are always drawn as volumes here, scaled by DirectionScale.
                DRResult2DPresenter.DrawDesignNonlinearTopoReinforcementVolume(scene, model2D, resultProvider, memberParts, densityIndexes, new System.Windows.Media.Matrix(), true, dRDDrawingSetup.DirectionScale, out legend);

                Scene2D drawingScene = DRModel2DPresenter.DRModel2DScene(model2D, drPresenterSetup);
                scene.AddBlockInsert(drawingScene, 1, 0, new System.Windows.Point(0, 0), "", null, "");

                return scene;
            }

            return DROveralResultPresenter.NotCalculatedScene(model2D, Resources.DRDNotCalculatedTopo, paletteSetting, dRDDrawingSetup.ExceededScaleZ, true);
        }

        /// <summary>
        /// Overlays area optimization results on the standard reinforcement scene. The legend
        /// starts as an empty scene rather than null. When the model or member is null, an empty
        /// scene is returned.
        /// </summary>
        private Scene2D AreaReinforcementScene(IDRModel2D model2D, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, out Scene2D legend)
        {
            legend = new Scene2D();
            Scene2D scene = new Scene2D();

            if (model2D != null && model2D.Member != null)
            {
                // The standard reinforcement scene is the base. Results and "not calculated" texts
                // are added to it, not to a fresh scene.
                scene = StandardReinforcementScene(model2D, dRDDrawingSetup, paletteSetting);
                var results = CalcController.GetModelProvider(model2D, true);
                var resultProvider = results.ResultProvider.GetResultAreaOptimization();
                if (resultProvider != null && resultProvider.HasResult)
                {
                    if (model2D.Cases.Any(c => c.IsActive))
                    {
                        // Reinforcements and groups are read from DRDesignModel2D, not from the
                        // model2D argument, and are grouped by OperationId.
                        var groups = DRDesignModel2D.Member.AllReinforcements.GroupBy(r => r.OperationId);

                        foreach (var actItems in groups)
                        {
                            // The owning group is found from the first reinforcement of each
                            // operation. Operations without an owning group are skipped.
                            var actGroup = DRDesignModel2D.Member.Groups.FirstOrDefault(it => it.Members.Contains(actItems.FirstOrDefault()));

                            if (actGroup != null)
                            {
                                // layer is reset for each group and passed by ref, so the
                                // subgroups of one group share whatever the presenter stores in
                                // it.
                                string layer = string.Empty;

                                // The as cast turns any member that is not an IReinforcement2D
                                // into a null entry.
                                List<IReinforcement2D> allReinforcements = actGroup.Members.Select(m => m as IReinforcement2D).ToList();

                                var list = SyneLin.DRDesignCalculator.AnalysisModelCreator.AreaOptimizationHelper.GetSubgroupsOfReinforcementItem(allReinforcements);

                                // The map is filled before any drawing, so each call sees every
                                // subgroup. It holds each subgroup's size and first item by index.
                                // For example, subgroups of 3 and 1 items give {0:(3,r0),
                                // 1:(1,r3)}.
                                Dictionary<int, Tuple<int, IReinforcement2D>> dict = new Dictionary<int, Tuple<int, IReinforcement2D>>();
                                for (int i = 0; i < list.Count; i++)
                                {
                                    dict[i] = new Tuple<int, IReinforcement2D>(list[i].Count, list[i].FirstOrDefault());
                                }

                                for (int i = 0; i < list.Count; i++)
                                {
                                    IList<IReinforcement2D> item = list[i];

                                    // Each call overwrites legend, so the legend returned is the
                                    // one from the last subgroup drawn.
                                    DRResult1DPresenter.DrawDesignAreaOptimization(scene, model2D, item, resultProvider, default(Matrix), false, dict, dRDDrawingSetup.AreaOptimizationScale, dRDDrawingSetup.DrawDimensionLines, i, out legend, ref layer);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Results exist but no case is active, so only a text is added to the
                        // standard scene.
                        DROveralResultPresenter.AddNotCalculatedTextToScene(scene, Resources.DRDNotCalculatedArea);
                    }
                }
                else
                {
                    DROveralResultPresenter.AddNotCalculatedTextToScene(scene, Resources.DRDNotCalculatedArea);
                }
            }

            return scene;
        }

        /// <summary>
        /// Maps the drawing setup to the presenter setup used by every result scene.
        /// </summary>
        private DRModel2DPresenterSetup GetDesignPresenterSetup(DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting)
        {
            ReinforcementMode reinforcementMode = ReinforcementMode.Reinforcement;
            // DesignInputFactor is used only outside Reinforcement mode and only when
            // DRDesignModel3D is null.
            if (dRDDrawingSetup.ReinforcementMode != eDRReinforcementMode.Reinforcement && DRDesignModel3D == null)
            {
                reinforcementMode = ReinforcementMode.DesignInputFactor;
            }

            TypeOfTopoResult typeOfTopoResult = TypeOfTopoResult.Difference;
            // Combined optimization flags match no case and keep Difference. None maps to
            // Envelope, which the density path skips.
            switch (dRDDrawingSetup.DrawOptimizationResults)
            {
                case eDRSettingsOptimizationDraw.None:
                    typeOfTopoResult = TypeOfTopoResult.Envelope;
                    break;
                case eDRSettingsOptimizationDraw.Compression:
                    typeOfTopoResult = TypeOfTopoResult.Compression;
                    break;
                case eDRSettingsOptimizationDraw.Tension:
                    typeOfTopoResult = TypeOfTopoResult.Tension;
                    break;
                default:
                    break;
            }

            // The grid is hidden in Design mode, and input loads are shown only for ForCurrent.
            // TypeIdentStr selects "drdReinforcement" only in Reinforcement mode.
            return new DRModel2DPresenterSetup()
            {
                DrawGrid = dRDDrawingSetup != null && dRDDrawingSetup.ReinforcementMode != eDRReinforcementMode.Design && dRDDrawingSetup.DrawGrid,
                DrawInputLoad = dRDDrawingSetup.DesignTypeCase == CaseCaseSelectType.ForCurrent && dRDDrawingSetup.DrawInputLoad,
                ActualCalcCase = dRDDrawingSetup.DesignCalcCaseId,
                DrawSolverData = false,
                FillRegion = false,
                ActualItemId = dRDDrawingSetup != null ? dRDDrawingSetup.ActualReinforcementId : 0,
                ActualItemCommandId = Guid.Empty,
                DrawActualItem = true,
                TypeIdentStr = dRDDrawingSetup.ReinforcementMode == eDRReinforcementMode.Reinforcement ? "drdReinforcement" : "drdResults",
                DrawReinforcement = dRDDrawingSetup.DrawReinfocement,
                DrawResultOnSegmentPart = dRDDrawingSetup != null && dRDDrawingSetup.DrawResultOnSegmentPart,
                LabelModelItemName = dRDDrawingSetup != null && dRDDrawingSetup.DisplayMemberLabel,
                TypeOfResult = typeOfTopoResult,
                PaletteSetting = paletteSetting,
                ReinforcementMode = reinforcementMode
            };
        }

        #region helper methods

        /// <summary>
        /// Places the legend to the right of the scene, scaled to 80% of the scene's height. For
        /// example, a scene 10 high and a legend 4 high give a scale of 2, so the legend is drawn 8
        /// high. With no legend, the scene is returned unchanged.
        /// </summary>
        private Scene2D MergeScenes(Scene2D scene, Scene2D sceneLegend)
        {
            if (sceneLegend != null)
            {
                // scale legend
                double sceneHeight = scene.Bounds.Height;
                double sceneLegendHeight = sceneLegend.Bounds.Height;
                double scaleLegend = 0.8 * sceneHeight / sceneLegendHeight;

                Scene2D scaledSceneLegend = new Scene2D();
                scaledSceneLegend.AddBlockInsert(sceneLegend, scaleLegend, 0, new System.Windows.Point(0, 0), "", null, "");

                IList<Scene2D> scenes = new List<Scene2D>();
                scenes.Add(scene);
                scenes.Add(scaledSceneLegend);

                scene = new Scene2D();
                // The small negative gap overlaps the two blocks slightly instead of leaving space
                // between them.
                double gap = -0.005;
                scene.AddBlockInsertStack(scenes, 0, new System.Windows.Point(0, 0), gap, Scene2D.BlockInsertStack.Orientation.Horizontal);
            }

            return scene;
        }

        /// <summary>
        /// Applies the setup's view direction and projection to the viewport, then zooms out
        /// slightly.
        /// </summary>
        public void SceneSetView(IViewport viewport, DRDDrawingSetup drawingSetup)
        {

            switch (drawingSetup.SceneView)
            {
                case eSceneView.viewZ:
                    viewport.TypeOfView = ViewType.ViewNegZ;
                    viewport.ZoomFit();
                    viewport.Invalidate();
                    break;
                case eSceneView.viewY:
                    viewport.TypeOfView = ViewType.ViewNegY;
                    viewport.ZoomFit();
                    viewport.Invalidate();
                    break;
                case eSceneView.viewX:
                    viewport.TypeOfView = ViewType.ViewPosX;
                    viewport.ZoomFit();
                    viewport.Invalidate();
                    break;
                case eSceneView.axo:
                    viewport.TypeOfView = ViewType.ViewAxon;
                    viewport.ZoomFit();
                    viewport.Invalidate();
                    break;
                case eSceneView.zoomAll:
                    viewport.ZoomFit();
                    viewport.Invalidate();
                    break;
                // Zoom window only switches the viewport into window-zoom mode and does not fit
                // the view. Any unlisted SceneView value leaves the view type unchanged.
                case eSceneView.zoomW:
                    viewport.ViewActionMode = ViewActionMode.ZoomWindow;
                    viewport.Invalidate();
                    break;
            }

            // Projection is set after the view switch, so it applies to every view choice.
            if (drawingSetup.PerspectiveProjection)
            {
                viewport.CameraProjectionType = CameraProjection.Perspective;
                viewport.Invalidate();
            }
            else
            {
                viewport.CameraProjectionType = CameraProjection.Orthographic;
                viewport.Invalidate();
            }

            // Math.Pow(0.8, 1) is 0.8, so the zoom factor shrinks by 20% on every call and
            // compounds. Two calls give 0.64 of the fitted zoom.
            viewport.ZoomFactor *= Math.Pow(0.8, 1);
        }
        #endregion
    }

}
